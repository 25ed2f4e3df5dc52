/*
 * Base for lookups that turn one dataset row into ordered label/value string pairs; overrides call
 * the base Fill, then append pairs using the helpers.
 */
using System;
using System.Collections.Generic;

namespace Inventory
{
    abstract class LookupBase
    {
        public class LookupData
        {
            public LookupData ( string desc, string data )
            {
                Desc = desc;
                Data = data;
                return;
            }

            public string Desc
            {
                set;
                get;
                }

            public string Data
            {
                set;
                get;
                }
            }

        public List<LookupData> DataList
        {
            set;
            get;
            }

        /// <summary>
        /// Swaps in a new empty DataList so repeated fills don't accumulate; overrides call it
        /// before adding.
        /// </summary>
        public virtual void Fill ( dsServerData data, int nIdx )
        {
            DataList = new List<LookupData> ();
            return;
            }
        
        /// <summary>
        /// Just return "Yes" or "No" from String containing 0 and not 0.
        /// </summary>
        protected string GetYesNoValue ( string val )
        {
            // Null gives 0; non-numeric or out-of-range text throws and is caught, so both also
            // yield No.
            try {
                if ( Convert.ToInt32 ( val ) != 0 ) {
                    return "Yes";
                    }
                }

            catch {
                }

            return "No";
            }

        protected string GetDCC(string val)
        {
            // "123456" becomes "12-3456" then "12-34-56"; the second index counts the first dash.
            return val.Insert(2, "-").Insert(5, "-");
            }
        }
}
