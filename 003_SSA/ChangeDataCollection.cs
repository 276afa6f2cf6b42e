/*
 * A list of ChangedData entries registered under a COM ProgId, adding no members of its own.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Autodesk.SOLLETRO.SSA.Data.Compare
{
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("SSA.ChangeDataCollection")]
    public class ChangeDataCollection:
        List<ChangedData>,
        IChangeDataCollection
    {
    }
}
