/*
 * Integer codes for item subsystems and new/used textbook types, each tagged with an EnumDesc
 * label; formSelectItem casts row integers to these enums to show those labels.
 */
namespace Inventory
{
    class Global
    {
        #region Types
        
        public enum Subsystem
        {
            [EnumDesc("General Merchandise")]
            GM = 1,
            [EnumDesc("Text Books")]
            Textbook = 2,
            [EnumDesc("Trade Books")]
            Tradebook = 3,
            [EnumDesc("Package")]
            Package = 4,
        };

        public enum TextbookType
        {
            [EnumDesc("New Text Books")]
            New = 1,
            [EnumDesc("Used Text Books")]
            Used = 2
        };

        #endregion
        }
}
