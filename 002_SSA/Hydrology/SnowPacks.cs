using System;

using System.Linq;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.Data.Hydrology
{
    public class SnowPacks : System.Collections.Generic.List<SnowPack>
    {
        public SnowPacks() : base() { }

        /// <summary>
        /// To Make deep copy of the collection items
        /// </summary>
        public SnowPacks(SnowPacks ObjToCopy)
        {
            // Copy depth depends on what Clone returns for the items.
            AddRange(ObjToCopy.Clone().ToList());
        }

        #region methods

        /// <summary>
        /// To check whether the collection holds no Snow Pack object
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if (this == null)
                    return true;
                else if (!(Count > 0))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// To get Snow Pack object for given search criteria
        /// </summary>
        public SnowPack GetSnowpack(SNOWPACK_SEARCH_ON SearchParamter, Object SearchValue)
        {
            var SnowPackColl = new SnowPacks();
            try
            {
                switch (SearchParamter)
                {
                    case SNOWPACK_SEARCH_ON.ON_ENTITY_HANDLE:
                        // SearchValue is converted once per item, so a value that is not
                        // convertible to long throws.
                        SnowPackColl.AddRange(this.Where(CurrSnowPack => CurrSnowPack.EntityHandle == Convert.ToInt64(SearchValue)));
                        break;
                    case SNOWPACK_SEARCH_ON.ON_LABEL:
                        // Labels match ignoring case; a null Label or SearchValue throws here.
                        SnowPackColl.AddRange(this.Where(CurrSnowPack => CurrSnowPack.Label.ToUpper() == SearchValue.ToString().ToUpper()));
                        break;
                }
                // Gives the first match in list order; null when nothing matches or SearchParamter
                // is neither handled value.
                if (SnowPackColl != null && SnowPackColl.Count > 0)                
                    return SnowPackColl.ElementAt(0);
                return null;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Check duplicate  label and return value
        /// true if duplicate found else returns false
        /// </summary>
        public bool IsDuplicateID(string IDToCheck, long Handle)
        {
            SnowPack CurrSnowPack = null;
            if (this.IsEmpty) return false;
            // Labels match case-sensitively here, unlike GetSnowpack, and only the first match is
            // checked. A match with the same handle is the item itself, so it is not a duplicate.
            CurrSnowPack = this.FirstOrDefault(CurrSnowPack1 => CurrSnowPack1.Label == IDToCheck);
            if (CurrSnowPack == null) return false;
            else if (CurrSnowPack.EntityHandle == Handle) return false;
            else return true;
        }
        #endregion methods
    }
}
