using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Autodesk.SOLLETRO
{
    /// <summary>
    /// Exposed to COM as IUnknown-only, so clients bind members by vtable slot in declaration
    /// order; reordering or inserting members breaks compiled callers.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]

    /// <summary>
    /// IPoint3d Interface
    /// </summary>
    public interface IPoint3d
    {
        double XCoor { get; set; }
        double YCoor { get; set; }
        double ZCoor { get; set; }
    }

    /// <summary>
    /// The same vtable ordering rule as IPoint3d applies to these four properties.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]

    /// <summary>
    /// IRect Interface
    /// </summary>
    public interface IRect
    {
        double Left { get; set; }
        double Top { get; set; }
        double Right { get; set; }
        double Bottom { get; set; }
    }

    [InterfaceType (ComInterfaceType.InterfaceIsIUnknown)]
    /// <summary>
    /// IExtents inteface
    /// </summary>
    public interface IExtents
    {
        double XMin { get; set; }
        double XMax { get; set; }
        double YMin { get; set; }
        double YMax { get; set; }
        double ZMin { get; set; }
        double ZMax { get; set; }
    }

    /// <summary>
    /// Methods that allow access to be able implement a user defined collection like iteration
    /// mechanism that hides all the complexity of iterating through what ever object we are
    /// passing (take an example of array, cannot call forAll on arrays - (need to write own ?),
    /// so indirectly manage the arrays using IVertexIterators
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    
    public interface IVertexIterator : IEnumerable<Point3d>
    {
        bool Contains(Point3d Vertex);
        void Insert(int VertexIndex, Point3d Vertex);
        void Clear();
        void CopyTo(Point3d[] ArrVertices, int VertexIndex);
        void Add(Point3d Vertex);
        int Count { get; }
        Point3d this[int VertexIndex] { get; set; }
        int IndexOf(Point3d Vertex);
        bool Remove(Point3d Vertex);
        void RemoveAt(int VertexIndex);
        /// <summary>
        /// COM clients cannot call this; from COM, vertices are read through Count and the indexer.
        /// </summary>
        [ComVisible(false)]
        Array ToDoubleArray();
    }
}
