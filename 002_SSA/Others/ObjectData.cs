/*
 * Plain value-type records that group the input fields for a storage volume, storage chambers,
 * underground circular and arch pipes, and time-series entries; they hold fields only, with no
 * methods or shared state.
 */
using System;

namespace Autodesk.SOLLETRO.SSA.Data.Others
{
    public struct STORAGE_VOLUME_DATA
    {
        public double IntialArea;
        public VertexIterator Data;
    }

    public struct STORAGE_CHAMBERS_DATA
    {
        public STORAGE_CHAMBERS_TYPE Type;
        public int NumChambers;
        public double StoneBase;
        public double AdditionalWidth;
        public bool IsStoneFill;
        public double StoneCover;
        public double StoneVoids;
        public double Length;
    }

    /// <summary>
    /// The stone fields (StoneBase, AdditionalWidth, IsStoneFill, StoneCover, StoneVoids) match
    /// those in STORAGE_CHAMBERS_DATA.
    /// </summary>
    public struct UNDERGROUND_PIPES_DATA
    {
        public int Barrels;
        public double Diameter;
        public double Length;
        public double DepthIncrement;
        public double StoneBase;
        public double AdditionalWidth;
        public bool IsStoneFill;
        public double StoneCover;
        public double StoneVoids;
        public bool IsIncludeHeaders;
    }

    /// <summary>
    /// Has the same fields as UNDERGROUND_PIPES_DATA, except that Span and Rise take the place of
    /// Diameter.
    /// </summary>
    public struct UNDERGROUND_ARCH_PIPE_DATA
    {
        public int Barrels;
        public double Span;
        public double Rise;
        public double Length;
        public double DepthIncrement;
        public double StoneBase;
        public double AdditionalWidth;
        public bool IsStoneFill;
        public double StoneCover;
        public double StoneVoids;
        public bool IsIncludeHeaders;
    }

    public struct TIMESERIES_DATA
    {
        /// <summary>
        /// Date is nullable, so an entry can hold Time and Value with no date set.
        /// </summary>
        public DateTime? Date;
        public TimeSpan Time;
        public double Value;
    };
}
