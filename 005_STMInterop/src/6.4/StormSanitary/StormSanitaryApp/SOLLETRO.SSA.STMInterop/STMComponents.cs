using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.XMLMapping;
using Autodesk.SOLLETRO.Utils;
using System.Windows.Forms;
using UnitMapperLib;

namespace Autodesk.SOLLETRO.SSA.STMInterop
{
    public enum NodePOS { UP = 0, DOWN = 1 }
    internal struct LinkInfo
    {
        public Entity ObjLink;
        public int LinkNo;
    }

    internal struct OutfallNetWorkInfo
    {
        public string Network;
        public string OutfallID;
    }

    public enum WRITE_ERROR_CODES
    {
        SUCCESS = 0,
        INVALID_DIRECTORY = 1,
        UNHANDLED_EXCEPTION = 2,
        EMPTY_DOCUMENT = 3
    }

}
