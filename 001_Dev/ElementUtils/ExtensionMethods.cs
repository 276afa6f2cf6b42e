/*
 * Finds the first object in the sequence whose EntityHandle equals ObjectHandle and returns its
 * Label. It returns DefValue when no object matches or the sequence is empty.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.SOLLETRO.Data;

namespace Autodesk.SOLLETRO.ElementUtils
{
    static public class ExtensionMethods
    {
        public static string GetLabelDef(this IEnumerable<SOLLETROObject> LstToSearch, long ObjectHandle, string DefValue)
        {
            SOLLETROObject TestObj = null;
            TestObj = LstToSearch.FirstOrDefault(obj => obj.EntityHandle == ObjectHandle);

            if (TestObj == null)
            {
                return DefValue;
            }
            return TestObj.Label;
        }

    }
}
