/*
 * Exposes a list of Label objects to COM under the ILabels interface, with no behaviour beyond the
 * inherited List.
 */
using System.Collections.Generic;
using Autodesk.SOLLETRO.Algorithms;
using System.Resources;

namespace Autodesk.SOLLETRO.Data
{
    [System.Runtime.InteropServices.ProgId("SOLLETRO.Labels")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class Labels : List<Label>, ILabels
    {
        public Labels() : base()
        { }
    }
}
