using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.Data.Quality
{
    /// <summary>
    /// Treatment data attached to one node: its handle plus a list of per-pollutant entries.
    /// </summary>
    public class Treatment : SOLLETROObject,ICloneable
    {
        //storage for the node handle for the treatment 
        private long m_NodeHandle;
        /// <summary>
        /// List of pollutant data for  the treatment node
        /// </summary>
        private List<TREATMENT_POLLUTANT_DATA> m_LstTreatmentData;
        /// <summary>
        /// Pollutant Data for any generic pollutant
        /// </summary>
        private TREATMENT_POLLUTANT_DATA m_TreatmentPollutantData;
        #region Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        public Treatment()
            : base()
        {
            // -1 stands for no node assigned yet.
            this.m_NodeHandle = -1;
            this.m_LstTreatmentData = new List<TREATMENT_POLLUTANT_DATA>();
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="ObjToCopy"></param>
        public Treatment(Treatment ObjToCopy):base(ObjToCopy)
        {
            this.m_NodeHandle = ObjToCopy.NodeHandle;
            // A fresh list, so adding to or removing from the copy leaves the source list as it
            // was.
            this.m_LstTreatmentData = new List<TREATMENT_POLLUTANT_DATA>(ObjToCopy.LstTreatmentData);
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// Node Handle which has the treatment
        /// </summary>
        public long NodeHandle
        {
            get { return m_NodeHandle; }
            set { m_NodeHandle = value; }
        }
        /// <summary>
        /// List of Pollutant Data
        /// </summary>
        public List<TREATMENT_POLLUTANT_DATA> LstTreatmentData
        {
            get { return m_LstTreatmentData; }
            // Null is accepted here, but a later Clone or copy constructor then throws
            // ArgumentNullException from the List constructor.
            set { m_LstTreatmentData = value; }
        }
        /// <summary>
        /// TreatmentPollutant Data
        /// </summary>
        public TREATMENT_POLLUTANT_DATA TreatmentPollutantData
        {
            get { return m_TreatmentPollutantData; }
            set { m_TreatmentPollutantData = value; }
        }
        #endregion

        public object Clone()
        {
            Treatment treatment = new Treatment();
            treatment.CopyProperties(this);
            // The clone keeps the source's EntityHandle and NodeHandle, so both objects refer to
            // the same entity and node.
            treatment.EntityHandle = this.EntityHandle;
            treatment.NodeHandle = this.m_NodeHandle;
            treatment.LstTreatmentData = new List<TREATMENT_POLLUTANT_DATA>(this.m_LstTreatmentData);
            return treatment;
        }

    }

    public class Treatments : List<Treatment>
    {
        #region Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        public Treatments():base()
        { }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="ObjToCopy"></param>
        public Treatments(Treatments ObjToCopy)
        {
            // Items come from the result of Clone on the source, materialised by ToList, not from
            // the source list itself.
            this.AddRange((ObjToCopy.Clone()).ToList());
        }
        #endregion
    }
}
