/*
 * Stores an RDIIUnitHydroGraph record (a rain gage handle, a description and an array of
 * UNIT_HYDRO_GRAPH_DATA) and a list type that looks up one record by entity handle or label. The
 * copy constructor and Clone both give the copy its own Data array, or null if the source has
 * none. The list's lookup returns the first match in list order and returns null when nothing
 * matches.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Autodesk.SOLLETRO.Data;
using System.Linq;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.Data.Hydrology
{
  public class RDIIUnitHydroGraph : SOLLETROObject, ICloneable
	{
		#region Member Variables
		private long m_RainGageHandle;
		private string m_Description;
    private UNIT_HYDRO_GRAPH_DATA[] m_Data;
		#endregion

		#region Constructor(s)
		/// <summary>
		/// Default Constructor
		/// </summary>
		public RDIIUnitHydroGraph()
			: base()
		{
			m_RainGageHandle = -1;
			m_Description = string.Empty;
      // Thirteen slots are allocated up front, and each holds the element type's default value
      // until it is set.
      m_Data = new UNIT_HYDRO_GRAPH_DATA[13];
		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		/// <param name="ObjToCopy"> Object to copy from</param>
		public RDIIUnitHydroGraph(RDIIUnitHydroGraph ObjToCopy)
			: base(ObjToCopy)
		{
			m_RainGageHandle = ObjToCopy.RainGageHandle;
			m_Description = ObjToCopy.m_Description;
      m_Data = ObjToCopy.Data == null ? null : (UNIT_HYDRO_GRAPH_DATA[])ObjToCopy.Data.Clone();
		}
		#endregion

		#region Properties
		public long RainGageHandle
		{
			get { return m_RainGageHandle; }
			set { m_RainGageHandle = value; }
		}

		public string Description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}

    public UNIT_HYDRO_GRAPH_DATA[] Data
    {
      get { return m_Data; }
      set { m_Data = value; }
    }
		#endregion

		#region Functions
		public object Clone()
		{
			RDIIUnitHydroGraph rDIIUnitHydroGraph = new RDIIUnitHydroGraph();
      rDIIUnitHydroGraph.CopyProperties(this);
      rDIIUnitHydroGraph.EntityHandle = base.EntityHandle;
			rDIIUnitHydroGraph.RainGageHandle = RainGageHandle;
			rDIIUnitHydroGraph.Description = m_Description;
			// Clone starts from the default constructor, so the new 13-slot array is replaced here
			// by a copy of this record's Data.
			rDIIUnitHydroGraph.Data = this.Data == null ? null : (UNIT_HYDRO_GRAPH_DATA[])this.Data.Clone();
			return rDIIUnitHydroGraph;
		}
		#endregion
	}

	public class RDIIUnitHydroGraphs : List<RDIIUnitHydroGraph>
	{
    public RDIIUnitHydroGraphs()
		{ }

    public RDIIUnitHydroGraphs(RDIIUnitHydroGraphs ObjToCopy)
      : base()
		{
			// The new list is filled from the cloned sequence, not from the source items
			// themselves.
			base.AddRange(ObjToCopy.Clone<RDIIUnitHydroGraph>().ToList<RDIIUnitHydroGraph>());
		}

		#region Functions
		/// <summary>
		/// To retrieve the required Hydrograph from the current list.
		/// </summary>
		/// <param name="SearchParamter">The search param to search on.</param>
		/// <param name="SearchValue">The search value</param>
		/// <returns>Unit Hydrograph data</returns>
		public RDIIUnitHydroGraph GetHydrograph(HYDROGRAPH_SEARCH_ON SearchParamter, object SearchValue)
		{
			RDIIUnitHydroGraphs rDIIUnitHydroGraph = new RDIIUnitHydroGraphs();
			IEnumerable<RDIIUnitHydroGraph> rDIIUnitHydroGraphs;

			try
			{
				// An unlisted search parameter matches nothing, so the method returns null.
				switch (SearchParamter)
				{
					case HYDROGRAPH_SEARCH_ON.ON_ENTITY_HANDLE:
            // Convert.ToInt64 accepts a boxed number or a numeric string (for example "42" finds
            // handle 42). A non-numeric string throws, and the catch at the end rethrows the
            // exception.
            rDIIUnitHydroGraphs = this.Where(CurrHydrograph => CurrHydrograph.EntityHandle == Convert.ToInt64(SearchValue));
						rDIIUnitHydroGraph.AddRange(rDIIUnitHydroGraphs);
						break;

					case HYDROGRAPH_SEARCH_ON.ON_LABEL:
            // Labels are compared after ToUpper, so "uh1" matches "UH1". A null SearchValue or a
            // null Label throws here.
            rDIIUnitHydroGraphs = this.Where(CurrHydrograph => CurrHydrograph.Label.ToUpper() == SearchValue.ToString().ToUpper());
						rDIIUnitHydroGraph.AddRange(rDIIUnitHydroGraphs);
						break;
				}

				if (rDIIUnitHydroGraph != null && rDIIUnitHydroGraph.Count > 0)
				{
					return rDIIUnitHydroGraph.ElementAt(0);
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
		#endregion
	}
}
