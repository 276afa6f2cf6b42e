namespace Autodesk.SOLLETRO.Data 
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
   
    /// <summary>
    /// The class defining collection of Layer objects which represent layers
    /// in a project and contains methods and properties for manipulating the collection.
    /// </summary>
    [ProgId("SOLLETRO.Layers")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    public class  Layers: List<Layer>, ILayers
    {
        /// <summary>
        /// Constructor fof Layers class.
        /// </summary>
        public Layers()
        {
        }
    };   
}
