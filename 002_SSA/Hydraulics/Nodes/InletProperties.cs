/*
 * Groups inlet input values into three structs, for physical, roadway/gutter and median ditch
 * data. Each has an InitDefaults that copies its defaults from the same-named members of
 * ProjectINI.
 */
namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes
{
    using Autodesk.SOLLETRO.Data;

    /// <summary>
    /// Holds the inlet physical properties. Which are the clogging factor and the bypas link handle.
    /// </summary>
    public struct INLET_PHYSICAL_PROPERTIES
    {
        public double GrateCloggingFactor;
        public long ByPassLinkHandle;

        /// <summary>
        /// A struct made with new alone holds zeros, so InitDefaults must be called to take the
        /// ProjectINI values. Those values are read at call time, so later changes to ProjectINI
        /// reach only structs initialized afterwards.
        /// </summary>
        public void InitDefaults()
        {
            GrateCloggingFactor = ProjectINI.INLET_PHYSICAL_PROPERTIES.GrateCloggingFactor;
            ByPassLinkHandle = ProjectINI.INLET_PHYSICAL_PROPERTIES.ByPassLinkHandle;
        }
    }

    /// <summary>
    /// Holds the inlet roadway/gutter properties.
    /// </summary>
    public struct INLET_RODAWAY_GUTTER_PROPERTIES
    {
        public double RoadwaySlope;
        public double RodwayCrossSlope;
        public double ManningRoughness;
        public double GutterCrossSlope;
        public double GutterWidth;
        public double GutterDepression;

        public void InitDefaults()
        {
            RoadwaySlope = ProjectINI.INLET_RODAWAY_GUTTER_PROPERTIES.RoadwaySlope;
            RodwayCrossSlope = ProjectINI.INLET_RODAWAY_GUTTER_PROPERTIES.RodwayCrossSlope;
            ManningRoughness = ProjectINI.INLET_RODAWAY_GUTTER_PROPERTIES.ManningRoughness;
            GutterCrossSlope = ProjectINI.INLET_RODAWAY_GUTTER_PROPERTIES.GutterCrossSlope;
            GutterWidth = ProjectINI.INLET_RODAWAY_GUTTER_PROPERTIES.GutterWidth;
            GutterDepression = ProjectINI.INLET_RODAWAY_GUTTER_PROPERTIES.GutterDepression;
        }
    }

    /// <summary>
    /// ManningRoughness here is separate from the one in INLET_RODAWAY_GUTTER_PROPERTIES and takes
    /// its default from the median ditch section of ProjectINI.
    /// </summary>
    public struct INLET_MEDIAN_DITCH_PROPERTIES
    {
        public double ChannelSlope;
        public double ChannelBottomWidth;
        public double LeftSideSlope;
        public double RightSideSlope;
        public double ManningRoughness;

        public void InitDefaults()
        {
            ChannelSlope = ProjectINI.INLET_MEDIAN_DITCH_PROPERTIES.ChannelSlope;
            ChannelBottomWidth = ProjectINI.INLET_MEDIAN_DITCH_PROPERTIES.ChannelBottomWidth;
            LeftSideSlope = ProjectINI.INLET_MEDIAN_DITCH_PROPERTIES.LeftSideSlope;
            RightSideSlope = ProjectINI.INLET_MEDIAN_DITCH_PROPERTIES.RightSideSlope;
            ManningRoughness = ProjectINI.INLET_MEDIAN_DITCH_PROPERTIES.ManningRoughness;
        }
    }
}
