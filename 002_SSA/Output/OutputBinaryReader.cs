using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.SOLLETRO.SSA.Data.Output
{
    public class OutputBinaryReader
    {
        private const int RECORD_SIZE = 4;                          // Bytes per integer or float
        private const int MAGIC_NUMBER = 516114522;                // first and last integer of binary output file
        private const float SINGLE_MIN_VAL = float.MinValue;
        private const float SINGLE_MAX_VAL = float.MaxValue;
        private const int VERSION1 = 50001;
        private const int VERSION2 = 50006;

        private BinaryReader m_BReader;
        private string m_FilePath;
        private long m_NumPeriods;
        private long m_NumNodes;
        private long m_NumLinks;
        private long m_NumSubcatch;
        private long m_NumReportStep;
        private long m_NumPollutants;
        private double m_StartDate;
        private FLOW_UNITS m_FlowUnits;
        private bool m_IsOldVersionedSPF;
        private int m_BOFFlag;                                      // Indicates start-of-file magic number
        private int m_EOFFlag;                                      // Indicates end-of-file magic number
        private int m_ErrorCode;                                    // Error code
        private int m_OffsetOutputDataStart;                        // Offset in binary file, start of the whole output data
        private int m_OffsetPropertyStart;                          // Offset in binary file, start of the enum value List object
        private int m_OffsetObjectIDStart;                          // Offset in binary file, start of all the object ids
        private int m_FileVersion;                                  // Version of SWMM Model
        private long m_BytePerPeriod;

        private List<OUTPUT_OBJECT> m_ElementList;
        private List<POLLUTANT_OBJECT> m_PollutantList;
        private short SUBCATCH_OUT_PROPS_COUNT;
        private short NODE_OUT_PROPS_COUNT;
        private short LINK_OUT_PROPS_COUNT;
        private short SYSTEM_OUT_PROPS_COUNT;

        private BINARY_FILE_STATUS m_BinaryFileStatus;

        public OutputBinaryReader(string FilePath)
        {
            // A blank path leaves the file unopened and the status at its default; a null path
            // throws on Trim.
            if (FilePath.Trim().Length != 0)
            {
                m_FilePath = FilePath;
                
                m_BinaryFileStatus = BINARY_FILE_STATUS.NONE;

                // Each element's stride in the file comes from these enum member counts, so the
                // enums must list exactly the properties the file stores per element, in file
                // order.
                SUBCATCH_OUT_PROPS_COUNT = (short)Enum.GetValues(typeof(SUBCATCH_OUT_PROPS)).Length;
                NODE_OUT_PROPS_COUNT = (short)Enum.GetValues(typeof(NODE_OUT_PROPS)).Length;
                LINK_OUT_PROPS_COUNT = (short)Enum.GetValues(typeof(LINK_OUT_PROPS)).Length;
                SYSTEM_OUT_PROPS_COUNT = (short)Enum.GetValues(typeof(SYS_OUT_PROPS)).Length;

                OpenSwmmOutFile(m_FilePath);
            }
        
        }

        /// <summary>
        /// The reader is closed only here at finalization, so the file handle stays open for the
        /// object's whole lifetime.
        /// </summary>
        ~OutputBinaryReader()
        {
            if (m_BReader != null)
            {
                m_BReader.Close();                
            }
        }

        public BINARY_FILE_STATUS BinaryFileStatus
        { get { return m_BinaryFileStatus; } }

        public string FilePath
        { get { return m_FilePath; } }

        public long NumPeriods
        { get { return m_NumPeriods; } }

        public long NumNodes
        { get { return m_NumNodes; } }

        public long NumLinks
        { get { return m_NumLinks; } }

        public long NumSubcatch
        { get { return m_NumSubcatch; } }

        public long NumReportStep
        { get { return m_NumReportStep; } }

        // Number of pollutants in the SWMM model
        public long NumPollutant
        { get { return m_NumPollutants; } }

        // Start date of the simulation
        public double StartDate
        { get { return m_StartDate; } }

        // Report Step as end data, computed from total number of time periods and report step
        public double EndDate
        {
            get
            {
                // NumReportStep is in seconds and the date in days, so dividing by 86400 seconds
                // per day converts it. Worked example: 24 periods of 3600 s add 1.0 day to
                // StartDate.
                return this.m_StartDate + (this.m_NumReportStep * this.m_NumPeriods) / (double)86400;
            }
        }

        // Flow units used in the SWMM model
        public FLOW_UNITS FlowUnits
        { get { return m_FlowUnits; } }

        public bool IsOldVersionedSPF
        { get { return m_IsOldVersionedSPF; } }


        /// <summary>
        /// Method to obtain the SWMM Node result value
        /// </summary>
        /// <param name="Label">Name of the node</param>
        /// <param name="OutputProperty">Node output property</param>
        /// <param name="TimePeriodIndex">Time in Report step</param>
        /// <param name="OutputResult">result value</param>
        /// <returns>true - if the function succeeds, false - if the function fails</returns>
        public bool GetSWMMNodeResult(string Label, NODE_OUT_PROPS OutputProperty, long TimePeriodIndex, out float OutputResult)
        {
            long ElementIndex = -1;
            ElementIndex = GetElementIndex(Label, OUTPUT_OBJECT_TYPE.NODE);
            if (ElementIndex < 0)
            {
                OutputResult = 0;
                return false;
            }
            return GetSwmmresult(OUTPUT_OBJECT_TYPE.NODE, ElementIndex, (short)OutputProperty, TimePeriodIndex, out OutputResult);
        }

        /// <summary>
        /// Method to obtain the SWMM Link result value
        /// </summary>
        /// <param name="Label">Name of the Link</param>
        /// <param name="OutputProperty">Link output property</param>
        /// <param name="TimePeriodIndex">Time in Report step</param>
        /// <param name="OutputResult">result value</param>
        /// <returns>true - if the function succeeds, false - if the function fails</returns>
        public bool GetSWMMLinkResult(string Label, LINK_OUT_PROPS OutputProperty, long TimePeriodIndex, out float OutputResult)
        {
            long ElementIndex = -1;
            ElementIndex = GetElementIndex(Label, OUTPUT_OBJECT_TYPE.LINK);
            if (ElementIndex < 0)
            {
                OutputResult = 0;
                return false;
            }
            return GetSwmmresult(OUTPUT_OBJECT_TYPE.LINK, ElementIndex, (short)OutputProperty, TimePeriodIndex, out OutputResult);
        }

        /// <summary>
        /// Method to obtain the SWMM Subcatch result value
        /// </summary>
        /// <param name="Label">Name of the Subcatchment</param>
        /// <param name="OutputProperty">Subcatchment output property</param>
        /// <param name="TimePeriodIndex">Time in Report step</param>
        /// <param name="OutputResult">result value</param>
        /// <returns>true - if the function succeeds, false - if the function fails</returns>
        public bool GetSWMMSubcatchResult(string Label, SUBCATCH_OUT_PROPS OutputProperty, long TimePeriodIndex, out float OutputResult)
        {
            long ElementIndex = -1;
            ElementIndex = GetElementIndex(Label, OUTPUT_OBJECT_TYPE.SUBCATCHMENT);
            if (ElementIndex < 0)
            {
                OutputResult = 0;
                return false;
            }
            return GetSwmmresult(OUTPUT_OBJECT_TYPE.SUBCATCHMENT, ElementIndex, (short)OutputProperty, TimePeriodIndex, out OutputResult);
        }

        /// <summary>
        /// Method to obtain the SWMM System result value
        /// </summary>
        /// <param name="Label">Name of system component</param>
        /// <param name="OutputProperty">System output property</param>
        /// <param name="TimePeriodIndex">Time in Report step</param>
        /// <param name="OutputResult">result value</param>
        /// <returns>true - if the function succeeds, false - if the function fails</returns>
        public bool GetSWMMSystemResult(string Label, SYS_OUT_PROPS OutputProperty, long TimePeriodIndex, out float OutputResult)
        {
            long ElementIndex = -1;
            // System values form one block per period, so the element index is always 0 and Label
            // plays no part in the lookup.
            ElementIndex = 0;
            if (ElementIndex < 0)
            {
                OutputResult = 0;
                return false;
            }
            return GetSwmmresult(OUTPUT_OBJECT_TYPE.SYSTEM, ElementIndex, (short)OutputProperty, TimePeriodIndex, out OutputResult);
        }

        /// <summary>
        /// Method to obtain the SWMM Pollutant result value
        /// </summary>
        /// <param name="Label">Name of the element</param>
        /// <param name="ObjectType">Subcatch, Node or link type</param>
        /// <param name="PollutantIndex">Index of the pollutant</param>
        /// <param name="TimePeriodIndex">Time in Report step</param>
        /// <param name="OutputResult">result value</param>
        /// <returns>true - if the function succeeds, false - if the function fails</returns>
        public bool GetSWMMSPollutantResult(string Label, OUTPUT_OBJECT_TYPE ObjectType, short PollutantIndex, long TimePeriodIndex, out float OutputResult)
        {
            long ElementIndex = -1;
            ElementIndex = GetElementIndex(Label, ObjectType);
           
            if (ElementIndex < 0)
            {
                OutputResult = 0;
                return false;
            }

            switch (ObjectType)
            {
                case (OUTPUT_OBJECT_TYPE.SUBCATCHMENT):
                    // Pollutant values are stored right after an element's fixed properties, so
                    // the pollutant index is shifted past them to address it like an extra
                    // property.
                    PollutantIndex += SUBCATCH_OUT_PROPS_COUNT;
                    break;
                case (OUTPUT_OBJECT_TYPE.NODE):
                    PollutantIndex += NODE_OUT_PROPS_COUNT;
                    break;
                case (OUTPUT_OBJECT_TYPE.LINK):
                    PollutantIndex += LINK_OUT_PROPS_COUNT;                  
                    break;
                // System records carry no per-pollutant values, so this case always fails.
                case (OUTPUT_OBJECT_TYPE.SYSTEM):
                    OutputResult = 0;
                    return false;
            }
            return GetSwmmresult(ObjectType, ElementIndex, PollutantIndex, TimePeriodIndex, out OutputResult);
        }

        /// <summary>
        /// Method to obtain the Node's result to min and max values
        /// </summary>
        /// <param name="Label">Name of the node</param>
        /// <param name="OutputProperty">Node output property</param>
        /// <param name="MaxValue">Max result value</param>
        /// <param name="MinValue">Min result value</param>
        public void GetMaxMinNodeData(string Label, NODE_OUT_PROPS OutputProperty, out float MaxValue, out float MinValue)
        {
            // With zero periods the outputs stay at these sentinels, so the returned max is
            // float.MinValue and the min is float.MaxValue.
            float fMaxValue = SINGLE_MIN_VAL;
            float fMinValue = SINGLE_MAX_VAL;

            for (long i = 0; i < m_NumPeriods; i++)
            {
                float fOutputresult;
                GetSWMMNodeResult(Label, OutputProperty, i, out fOutputresult);
                if (fOutputresult > fMaxValue)
                {
                    fMaxValue = fOutputresult;
                }
                if (fOutputresult < fMinValue)
                {
                    fMinValue = fOutputresult;
                }
            }
            MaxValue = fMaxValue;
            MinValue = fMinValue;
        }

        /// <summary>
        /// Method to obtain the Link's result to min and max values
        /// </summary>
        /// <param name="Label">Name of the link</param>
        /// <param name="OutputProperty">Link output property</param>
        /// <param name="MaxValue">Max result value</param>
        /// <param name="MinValue">Min result value</param>
        public void GetMaxMinLinkData(string Label, LINK_OUT_PROPS OutputProperty, out float MaxValue, out float MinValue)
        {
            float fMaxValue = SINGLE_MIN_VAL;
            float fMinValue = SINGLE_MAX_VAL;

            for (long i = 0; i < m_NumPeriods; i++)
            {
                float fOutputresult;
                GetSWMMLinkResult(Label, OutputProperty, i, out fOutputresult);
                if (fOutputresult > fMaxValue)
                {
                    fMaxValue = fOutputresult;
                }
                if (fOutputresult < fMinValue)
                {
                    fMinValue = fOutputresult;
                }
            }
            MaxValue = fMaxValue;
            MinValue = fMinValue;
        }

        /// <summary>
        /// Method to obtain the Subcatch's result to min and max values
        /// </summary>
        /// <param name="Label">Name of the subcatchment</param>
        /// <param name="OutputProperty">Subcatch output property</param>
        /// <param name="MaxValue">Max result value</param>
        /// <param name="MinValue">Min result value</param>
        public void GetMaxMinSubcatchData(string Label, SUBCATCH_OUT_PROPS OutputProperty, out float MaxValue, out float MinValue)
        {
            // Here the names are swapped: fMaxValue tracks the smallest value seen and fMinValue
            // the largest, and the final assignment puts them into the correct outputs.
            float fMaxValue = SINGLE_MAX_VAL;
            float fMinValue = SINGLE_MIN_VAL;
            
            for (long i = 0; i < m_NumPeriods; i++)
            {
                float fOutputresult = SINGLE_MAX_VAL;
                GetSWMMSubcatchResult(Label, OutputProperty, i, out fOutputresult);
                if (fOutputresult < fMaxValue)
                {
                    fMaxValue = fOutputresult;
                }
                if (fOutputresult > fMinValue)
                {
                    fMinValue = fOutputresult;
                } 
            }
            MaxValue = fMinValue;
            MinValue = fMaxValue;
        }

        /// <summary>
        /// Method to obtain the Link's result to min & max values of a time period
        /// </summary>
        /// <param name="TimePeriodIndex">Index of the time period</param>
        /// <param name="OutputProperty">Link output property</param>
        /// <param name="MaxValue">Max result value</param>
        /// <param name="MinValue">Min result value</param>
        public void GetMaxMinLinkDataForPeriod(long TimePeriodIndex, LINK_OUT_PROPS OutputProperty, out float MaxValue, out float MinValue)
        {
            // The same swapped naming as in GetMaxMinSubcatchData applies here and in the other
            // per-period and max-of-max methods.
            float fMaxValue = SINGLE_MAX_VAL;
            float fMinValue = SINGLE_MIN_VAL;

            var LinkList = from ObjLink in m_ElementList where ObjLink.ObjectType == OUTPUT_OBJECT_TYPE.LINK select ObjLink;

            foreach (var Link in LinkList)
            {
                float fOutputresult;
                GetSWMMLinkResult(Link.ObjectId, OutputProperty, TimePeriodIndex, out fOutputresult);
                if (fOutputresult > fMinValue)
                {
                    fMinValue = fOutputresult;
                }
                if (fOutputresult < fMaxValue)
                {
                    fMaxValue = fOutputresult;
                }
            }

            MaxValue = fMinValue;
            MinValue = fMaxValue;
        }

        /// <summary>
        /// Method to obtain the Node's result to min & max values of a time period
        /// </summary>
        /// <param name="TimePeriodIndex">Index of the time period</param>
        /// <param name="OutputProperty">Node output property</param>
        /// <param name="MaxValue">Max result value</param>
        /// <param name="MinValue">Min result value</param>
        public void GetMaxMinNodeDataForPeriod(long TimePeriodIndex, NODE_OUT_PROPS OutputProperty, out float MaxValue, out float MinValue)
        {

            float fMaxValue = SINGLE_MAX_VAL;
            float fMinValue = SINGLE_MIN_VAL;

            var NodeList = from ObjNode in m_ElementList where ObjNode.ObjectType == OUTPUT_OBJECT_TYPE.NODE select ObjNode;

            foreach (var Node in NodeList)
            {
                float fOutputresult;
                GetSWMMNodeResult(Node.ObjectId, OutputProperty, TimePeriodIndex, out fOutputresult);
                if (fOutputresult > fMinValue)
                {
                    fMinValue = fOutputresult;
                }
                if (fOutputresult < fMaxValue)
                {
                    fMaxValue = fOutputresult;
                }
            }

            MaxValue = fMinValue;
            MinValue = fMaxValue;
        }

        /// <summary>
        /// Method to obtain the Subcatch's result to min & max values of a time period
        /// </summary>
        /// <param name="TimePeriodIndex">Index of the time period</param>
        /// <param name="OutputProperty">Subcatch output property</param>
        /// <param name="MaxValue">Max result value</param>
        /// <param name="MinValue">Min result value</param>
        public void GetMaxMinSubcatchDataForPeriod(long TimePeriodIndex, SUBCATCH_OUT_PROPS OutputProperty, out float MaxValue, out float MinValue)
        {
            float fMaxValue = SINGLE_MAX_VAL;
            float fMinValue = SINGLE_MIN_VAL;

            var SubcatchList = from ObjSubCatch in m_ElementList where ObjSubCatch.ObjectType == OUTPUT_OBJECT_TYPE.SUBCATCHMENT select ObjSubCatch;

            foreach (var Subcatch in SubcatchList)
            {
                float fOutputresult;
                GetSWMMSubcatchResult(Subcatch.ObjectId, OutputProperty, TimePeriodIndex, out fOutputresult);
                if (fOutputresult > fMinValue)
                {
                    fMinValue = fOutputresult;
                }
                if (fOutputresult < fMaxValue)
                {
                    fMaxValue = fOutputresult;
                }
            }

            MaxValue = fMinValue;
            MinValue = fMaxValue;
        }

        /// <summary>
        /// Method to obtain the Node's result to min and max values
        /// </summary>
        /// <param name="OutputProperty">Node output property</param>
        /// <param name="MaxValue">Max result value</param>
        /// <param name="MinValue">Min result value</param>
        public void GetNodeMaxMinOfMax(NODE_OUT_PROPS OutputProperty, out float MaxValue, out float MinValue)
        {
            float fMaxValue = SINGLE_MAX_VAL;
            float fMinValue = SINGLE_MIN_VAL;
            // With no nodes the loop does not run, so the max output is float.MinValue and the min
            // output is float.MaxValue.
            var NodeList = from ObjNode in m_ElementList where ObjNode.ObjectType == OUTPUT_OBJECT_TYPE.NODE select ObjNode;

            foreach(var Node in NodeList)
            {
                float fMaxVal;
                float fMinVal;
                // Only each node's maximum over time is compared, so the outputs are the largest
                // and the smallest of the per-node maxima.
                GetMaxMinNodeData(Node.ObjectId, OutputProperty, out fMaxVal, out fMinVal);
                if (fMaxVal > fMinValue)
                {
                    fMinValue = fMaxVal;
                }
                if (fMaxVal < fMaxValue)
                {
                    fMaxValue = fMaxVal;
                }
            }
            MaxValue = fMinValue;
            MinValue = fMaxValue;
        }

        /// <summary>
        /// Method to obtain the Link's result to min and max values
        /// </summary>
        /// <param name="OutputProperty">Link output property</param>
        /// <param name="MaxValue">Max result value</param>
        /// <param name="MinValue">Min result value</param>
        public void GetLinkMaxMinOfMax(LINK_OUT_PROPS OutputProperty, out float MaxValue,  out float MinValue)
        {
            float fMaxValue = SINGLE_MAX_VAL;
            float fMinValue = SINGLE_MIN_VAL;

            var LinkList = from ObjLink in m_ElementList where ObjLink.ObjectType == OUTPUT_OBJECT_TYPE.LINK select ObjLink;

            foreach (var Link in LinkList)
            {
                float fMaxVal;
                float fMinVal;
                GetMaxMinLinkData(Link.ObjectId, OutputProperty, out fMaxVal, out fMinVal);
                if (fMaxVal > fMinValue)
                {
                    fMinValue = fMaxVal;
                }
                if (fMaxVal < fMaxValue)
                {
                    fMaxValue = fMaxVal;
                }
            }
            MaxValue = fMinValue;
            MinValue = fMaxValue;
        }

        /// <summary>
        /// Method to obtain the Subcatch's result to min and max values
        /// </summary>
        /// <param name="OutputProperty">Subcatch output property</param>
        /// <param name="MaxValue">Max result value</param>
        /// <param name="MinValue">Min result value</param>
        public void GetSubcatchMaxMinOfMax(SUBCATCH_OUT_PROPS OutputProperty, out float MaxValue, out float MinValue)
        {
            float fMaxValue = SINGLE_MAX_VAL;
            float fMinValue = SINGLE_MIN_VAL;
            var SubcatchList = from ObjSubCatch in m_ElementList where ObjSubCatch.ObjectType == OUTPUT_OBJECT_TYPE.SUBCATCHMENT select ObjSubCatch;

            foreach (var Subcatch in SubcatchList)
            {
                float fMaxVal;
                float fMinVal;
                GetMaxMinSubcatchData(Subcatch.ObjectId, OutputProperty, out fMaxVal, out fMinVal);
                if (fMaxVal > fMinValue)
                {
                    fMinValue = fMaxVal;
                }
                if (fMaxVal < fMaxValue)
                {
                    fMaxValue = fMaxVal;
                }
            }
            
            MaxValue = fMinValue;
            MinValue = fMaxValue;
        }

        /// <summary>
        /// Function to get the Element index in the list.
        /// </summary>
        private long GetElementIndex(string ObjLabel, OUTPUT_OBJECT_TYPE ObjectType)
        {
            OUTPUT_OBJECT OutputElement = new OUTPUT_OBJECT();
            OutputElement.ObjectType = ObjectType;
            OutputElement.ObjectId = ObjLabel;

            var ElementIn = from OutObj in m_ElementList
                            where OutObj.ObjectType == ObjectType
                            select OutObj;
            // The index is a position among elements of one type only, matching the per-type
            // blocks used by GetSwmmresult. IndexOf matches the probe through the element type's
            // equality and returns -1 when nothing matches, which the callers treat as not found.
            return ElementIn.ToList().IndexOf(OutputElement);
        }

        /// <summary>
        /// Fucntion to get the SWMM result value
        /// </summary>
        private bool GetSwmmresult(OUTPUT_OBJECT_TYPE ObjectType, long ItemIndex, short PropertyIndex, long TimePeriodIndex, out float Value)
        {
            Value = 0;
            // Each period's record opens with 2 * RECORD_SIZE bytes before the first element
            // value, and m_BytePerPeriod counts them as well. Values are laid out as every
            // subcatchment, then every node, then every link, then the system values, each element
            // holding its fixed properties followed by one value per pollutant.
            long BytePosInFile = m_OffsetOutputDataStart + TimePeriodIndex * m_BytePerPeriod + 2 * RECORD_SIZE;
            switch (ObjectType)
            {
                case OUTPUT_OBJECT_TYPE.SUBCATCHMENT:                                        
                    // Worked example with 8 subcatchment properties and 1 pollutant: subcatchment
                    // 2, property 3 lies at 4 * (2 * 9 + 3) = 84 bytes past the period's leading 8
                    // bytes.
                    BytePosInFile += RECORD_SIZE * (ItemIndex * (SUBCATCH_OUT_PROPS_COUNT + m_NumPollutants) + PropertyIndex);
                    break;
                case OUTPUT_OBJECT_TYPE.NODE:                    
                    // A node's block begins after all subcatchment blocks, so ItemIndex must be
                    // the node's position among nodes only, as GetElementIndex returns it.
                    BytePosInFile +=
                        RECORD_SIZE * (m_NumSubcatch * (SUBCATCH_OUT_PROPS_COUNT + m_NumPollutants) +
                                       ItemIndex * (NODE_OUT_PROPS_COUNT + m_NumPollutants) + PropertyIndex);
                    break;
                case OUTPUT_OBJECT_TYPE.LINK:                    
                    BytePosInFile +=
                        RECORD_SIZE * (m_NumSubcatch * (SUBCATCH_OUT_PROPS_COUNT + m_NumPollutants) +
                                       m_NumNodes * (NODE_OUT_PROPS_COUNT + m_NumPollutants) +
                                       ItemIndex * (LINK_OUT_PROPS_COUNT + m_NumPollutants) + PropertyIndex);
                    break;
                case OUTPUT_OBJECT_TYPE.SYSTEM:                    
                    // There is a single system block, so ItemIndex is ignored and only
                    // PropertyIndex selects the value.
                    BytePosInFile +=
                        RECORD_SIZE * (m_NumSubcatch * (SUBCATCH_OUT_PROPS_COUNT + m_NumPollutants) +
                                       m_NumNodes * (NODE_OUT_PROPS_COUNT + m_NumPollutants) +
                                       m_NumLinks * (LINK_OUT_PROPS_COUNT + m_NumPollutants) + PropertyIndex);
                    break;
            }
            try
            {                
                // A seek or read past the end of the stream lands in the catch, which returns
                // false with Value left at 0.
                m_BReader.BaseStream.Seek(BytePosInFile, SeekOrigin.Begin);
                Value = m_BReader.ReadSingle();
                return true;

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Fucntion to fill the ElementList with object types and id's and PollutantList with
        /// PollutantNames and Id.
        /// </summary>
        private void FillLists()
        {
            long nCounter;
            int nStringLength = 0;
            int iCounter = 0;
            try
            {
               
                if (m_ElementList != null)
                {
                    m_ElementList.Clear();
                }
                else
                {
                    m_ElementList = new List<OUTPUT_OBJECT>();
                }

                m_BReader.BaseStream.Seek(m_OffsetObjectIDStart, SeekOrigin.Begin);
                //check from starting of objectID
                for (nCounter = 0; nCounter < m_NumSubcatch + m_NumLinks + m_NumNodes; nCounter++)
                {
                    OUTPUT_OBJECT OutputObject = new OUTPUT_OBJECT();
                    OutputObject.ObjectType = FindObjectType(nCounter);
                    nStringLength = 0;
                    nStringLength = m_BReader.ReadInt32();
                    // Each ID is stored as a length followed by its characters; ReadChars counts
                    // characters under the reader's encoding, which equals the byte length only
                    // for single-byte text.
                    OutputObject.ObjectId = new string(m_BReader.ReadChars(nStringLength));
                    m_ElementList.Add(OutputObject);
                }

                if (m_PollutantList != null)
                {
                    m_PollutantList.Clear();
                }
                else
                {
                    m_PollutantList = new List<POLLUTANT_OBJECT>();
                }

                for (iCounter = 0; iCounter < m_NumPollutants; iCounter++)
                {
                    POLLUTANT_OBJECT OutputPollutantObject = new POLLUTANT_OBJECT();
                    nStringLength = 0;
                    nStringLength = m_BReader.ReadInt32();
                    OutputPollutantObject.PollutantId = new string(m_BReader.ReadChars(nStringLength));
                    m_PollutantList.Add(OutputPollutantObject);
                }

                // The unit codes come as a separate run of integers after all pollutant names, so
                // they need a second pass over the list.
                for (iCounter = 0; iCounter < m_NumPollutants; iCounter++)
                {
                    POLLUTANT_OBJECT OutputPollutantObject = m_PollutantList.ElementAt(iCounter);
                    // Enum.Parse on a numeric string also accepts values that no member defines,
                    // so an unknown unit code still yields a value here.
                    OutputPollutantObject.PollutantUnit = (MASS_UNITS)Enum.Parse(typeof(MASS_UNITS), m_BReader.ReadInt32().ToString());
                    // The entry read above is written back by inserting it at the same position
                    // and dropping the old one, which has shifted to iCounter + 1; the list length
                    // is unchanged afterwards.
                    m_PollutantList.Insert(iCounter, OutputPollutantObject);
                    m_PollutantList.RemoveAt(iCounter + 1);
                }
                
            }
            catch
            {

            }
        }
        /// <summary>
        /// Fucntion to find the the element object type SUBCATCH/ NODE/ LINK
        /// </summary>
        private OUTPUT_OBJECT_TYPE FindObjectType(long CurrIndex)
        {
            // Maps a flat position in the ID section to its type using the order subcatchments,
            // nodes, links. Positions at or beyond the total count fall through to SYSTEM.
            if (CurrIndex < m_NumSubcatch)
            {
                return OUTPUT_OBJECT_TYPE.SUBCATCHMENT;
            }
            else if (CurrIndex < (m_NumSubcatch + m_NumNodes))
            {
                return OUTPUT_OBJECT_TYPE.NODE;
            }
            else if (CurrIndex < (m_NumSubcatch + m_NumNodes + m_NumLinks))
            {
                return OUTPUT_OBJECT_TYPE.LINK;
            }
            else
            {
                return OUTPUT_OBJECT_TYPE.SYSTEM;
            }
        }

        /// <summary>
        /// Function to open the SWMM binary data file (.out).
        /// </summary>
        private bool OpenSwmmOutFile(string FilePath)
        {
            if (!File.Exists(FilePath))
            {
                m_BinaryFileStatus = BINARY_FILE_STATUS.FILENOTFOUND;
                return false;
            }

            if (File.ReadAllBytes(FilePath).Length == 0)
            {
                m_BinaryFileStatus = BINARY_FILE_STATUS.INVALIDFILE;
                return false;
            }

            // FileShare.ReadWrite lets another process keep the file open for writing while this
            // reader holds it.
            m_BReader = new BinaryReader(File.Open(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            if (m_BReader == null)
            {
                m_BinaryFileStatus = BINARY_FILE_STATUS.ERROR;
                return false;
            }
            FileInfo FI = new FileInfo(FilePath);

            // Files shorter than this cannot hold the fixed header and trailer that are read
            // below.
            if (FI.Length < 56)
            {
                m_BinaryFileStatus = BINARY_FILE_STATUS.INVALIDFILE;
                return false;
            }

            // Read Magic Number and version of the file (.out)
            m_BOFFlag = m_BReader.ReadInt32();
            m_FileVersion = m_BReader.ReadInt32();

            // Read the size of the problem
            m_FlowUnits = (FLOW_UNITS)Enum.Parse(typeof(FLOW_UNITS), m_BReader.ReadInt32().ToString());
            m_NumSubcatch = m_BReader.ReadInt32();
            m_NumNodes = m_BReader.ReadInt32();
            m_NumLinks = m_BReader.ReadInt32();
            m_NumPollutants = m_BReader.ReadInt32();

            //Now skip to the end of the file
            m_BReader.BaseStream.Seek(-6 * RECORD_SIZE, SeekOrigin.End);
            m_OffsetObjectIDStart = m_BReader.ReadInt32();
            m_OffsetPropertyStart = m_BReader.ReadInt32();
            m_OffsetOutputDataStart = m_BReader.ReadInt32();
            m_NumPeriods = m_BReader.ReadInt32();
            m_ErrorCode = m_BReader.ReadInt32();
            m_EOFFlag = m_BReader.ReadInt32();

            // Both the opening and the closing integer must equal MAGIC_NUMBER.
            if (m_BOFFlag != MAGIC_NUMBER || m_EOFFlag != MAGIC_NUMBER || m_BOFFlag != m_EOFFlag)
            {
                m_BinaryFileStatus = BINARY_FILE_STATUS.WRONGVERSION;
                return false;
            }

            // These two early returns leave the status at NONE and the lists unfilled, so callers
            // should query results only when BinaryFileStatus is SUCCESS.
            if (m_ErrorCode != 0 )
            {
                return false;
            }

            // A file with no reported periods is rejected because no result could be addressed in
            // it.
            if (m_NumPeriods == 0)
            {
                return false;
            }

            // Both version bounds are inclusive.
            if ( (m_FileVersion < VERSION1) || (m_FileVersion > VERSION2) )
            {
                m_BinaryFileStatus = BINARY_FILE_STATUS.WRONGVERSION;
                return false;
            }

            // The start date, a double, and the report step, an int, sit in the 12 bytes just
            // before the output data.
            m_BReader.BaseStream.Seek(m_OffsetOutputDataStart - 3 * RECORD_SIZE, SeekOrigin.Begin);
            m_StartDate = m_BReader.ReadDouble();
            m_NumReportStep = m_BReader.ReadInt32();

            // Worked example: 1 subcatchment of 8 properties, 2 nodes of 6, 1 link of 5, 1
            // pollutant and 15 system values give 8 + 4 * (9 + 14 + 6 + 15) = 184 bytes per
            // period.
            m_BytePerPeriod = 2 * RECORD_SIZE + (m_NumSubcatch * (SUBCATCH_OUT_PROPS_COUNT + m_NumPollutants) +
                                  m_NumNodes * (NODE_OUT_PROPS_COUNT + m_NumPollutants) +
                                  m_NumLinks * (LINK_OUT_PROPS_COUNT + m_NumPollutants) + SYSTEM_OUT_PROPS_COUNT) * RECORD_SIZE;

            FillLists();
            m_BinaryFileStatus = BINARY_FILE_STATUS.SUCCESS;
            return true;
        }
    }
}
