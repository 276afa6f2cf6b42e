/*
 * Object references (type plus string id), pollutant references (id plus mass unit) and status
 * codes for a binary file.
 */
namespace Autodesk.SOLLETRO.SSA.Data.Output
{
    public struct OUTPUT_OBJECT
    {
        public OUTPUT_OBJECT_TYPE ObjectType;
        public string ObjectId;
    }

    public enum OUTPUT_OBJECT_TYPE
    {
        /// <summary>
        /// Starting at zero gives NODE 1, LINK 2 and SYSTEM 3.
        /// </summary>
        SUBCATCHMENT = 0,
        NODE,
        LINK,
        SYSTEM
    }

    public struct POLLUTANT_OBJECT
    {
        public string PollutantId;
        public MASS_UNITS PollutantUnit;
    }
    
    public enum BINARY_FILE_STATUS
    {
        NONE = 0,
        FILENOTFOUND,
        INVALIDFILE,
        WRONGVERSION,
        ERROR,
        SUCCESS
    }
}
