using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.Data.Hydrology
{
  public class RainGages : List<RainGage>
  {
    public RainGages()
      : base()
    { 
    }

    public RainGages(RainGages ObjToCopy)
      : base()
    {
      base.AddRange(ObjToCopy.Clone<RainGage>().ToList<RainGage>());
    }

    #region Properties
    /// <summary>
    /// Check whether the raingages collection is empty or not
    /// </summary>
    /// <value>True, if empty</value>
    public bool IsEmpty
    {
      get
      {
        if (this == null) return true;
        if (this.Count <= 0) return true;
        return false;
      }
    }
    #endregion

    #region Functions
    /// <summary>
    /// To retrieve the required Raingage from the current list.
    /// </summary>
    /// <param name="SearchParamter">The search param to search on.</param>
    /// <param name="SearchValue">The search value</param>
    /// <returns>Raingage data</returns>
    public RainGage GetRaingages(RAINGAGE_SEARCH_ON SearchParamter, object SearchValue)
    {
      RainGages rainGages = new RainGages();
      IEnumerable<RainGage> raingages;

      try
      {
        switch (SearchParamter)
        {
          case RAINGAGE_SEARCH_ON.ON_ENTITY_HANDLE:
            // SearchValue is converted per element, so a value that cannot convert to Int64 throws
            // only if the list is non-empty.
            raingages = this.Where(CurrRaingages => CurrRaingages.EntityHandle == Convert.ToInt64(SearchValue));
            rainGages.AddRange(raingages);
            break;

          case RAINGAGE_SEARCH_ON.ON_LABEL:
            // Case-insensitive match; a null Label or SearchValue throws.
            raingages = this.Where(CurrRaingages => CurrRaingages.Label.ToUpper() == SearchValue.ToString().ToUpper());
            rainGages.AddRange(raingages);
            break;
        }

        // Only the first match in list order is returned; null when nothing matches or the search
        // option has no case.
        if (rainGages != null && rainGages.Count > 0)
        {
          return rainGages.ElementAt(0);
        }
        else
        {
          return null;
        }
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// To check the Raingage ID is present in the collection or not.
    /// </summary>
    /// <param name="IDToCheck">ID to add for the Raingage</param>
    /// <returns>True if present, else returns False.</returns>
    public bool IsDuplicateID(string IDToCheck, long Handle)
    {
      RainGage rainGage = null;
      if (this.IsEmpty) return false;
      // Exact, case-sensitive label match, unlike the upper-cased comparison in GetRaingages. A
      // hit with the same handle is the gage being edited, so it is not a duplicate.
      rainGage = this.FirstOrDefault(CurrSnowPack => CurrSnowPack.Label == IDToCheck);
      if (rainGage == null)
        return false;
      else if (rainGage.EntityHandle == Handle)
        return false;
      else
        return true;
    }
    #endregion
  }
}
