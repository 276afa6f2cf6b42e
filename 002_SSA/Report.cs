/*
 * Holds two private flags, and CopyProperties overwrites both with the values from another REPORT.
 */
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.Data
{
    public struct REPORT
    {
        private bool IsInput;
        private bool Is_Controls;

        /// <summary>
        /// REPORT is a struct, so calling this on a copy changes only that copy.
        /// </summary>
        public void CopyProperties(REPORT ObjReport)
        {
            IsInput = ObjReport.IsInput;
            Is_Controls = ObjReport.Is_Controls;
        }
    }
}
