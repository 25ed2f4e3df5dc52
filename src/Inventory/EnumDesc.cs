/*
 * Gives enum values readable labels. The labels come from an attribute placed on enum fields, and
 * the value's own name is used when a field has none.
 */
using System;
using System.Reflection;

namespace Inventory
{
    /// <summary>
    /// Limited to fields, which is where enum members live.
    /// </summary>
    [AttributeUsage ( AttributeTargets.Field )]
    class EnumDescAttribute : Attribute
    {
        public EnumDescAttribute ( string desc )
        {
            Desc = desc;
            return;
        }

        public string Desc
        {
            set;
            get;
            }
    }

    class EnumDesc
    {
        /// <summary>
        /// The EnumDesc text of an enum value, or its name when it has none.
        /// </summary>
        public static string GetDescription ( Enum value )
        {
            // A value with no single named member, such as an undefined number or combined flags,
            // yields a name matching no field, so GetField returns null and the fallback applies.
            FieldInfo field = value.GetType ().GetField ( value.ToString () );

            if ( field != null ) {
                // Only the first attribute is read.
                foreach ( EnumDescAttribute attr in field.GetCustomAttributes ( typeof ( EnumDescAttribute ), false ) ) {
                    return attr.Desc;
                    }
                }

            return value.ToString ();
        }
    }
}
