// Stand-in for Autodesk Topobase's wastewater API (Topobase.Modules.WasteWater.API), which can't be
// had here. Each object wraps a feature and reads its attributes; related objects are features of
// other classes of the same Database:
//   point features: class WW_POINT; sections: class WW_SECTION, linked to their nodes by
//   FID_START_MANHOLE / FID_END_MANHOLE;
//   markers, hydraulic free outfalls, outfalls, pumps and discharges: classes WW_MARKER,
//   WW_HYD_FREE_OUTFALL, WW_HYD_OUTFALL, WW_HYD_PUMP, WW_HYD_DISCHARGE, linked to their point by FID_PARENT.
// Attribute names: NAME_NUMBER, NARRATIVE, BOTTOM_ELEVATION, DEPTH, GROUND_ELEVATION,
// ID_BOUNDARY_CONDITION, CONSTANT_WATER_LEVEL, ID_OUTFALL_TYPE, OUTFALL_COEFFICIENT, ID_DISCHARGE_TYPE,
// MIN_THRESHOLD_ELEVATION, MAX_THRESHOLD_ELEVATION, LENGTH_THRESHOLD, WIDTH_OPENING, FID_INPUT_MANHOLE,
// FID_OUTPUT_MANHOLE, INPUT_MANHOLE, OUTPUT_MANHOLE, DISCHARGE_COEFFICIENT, OVERALL_COEFFICIENT,
// ID_PROFILE and the section's DIMENSION_1 ... MAX_FLOW (see Section).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Topobase.Data;
using Topobase.Modules.Common.API;

namespace Topobase.Modules.WasteWater.API
{
    /// <summary>
    /// A wastewater object over its feature.
    /// </summary>
    public abstract class WasteWaterFeature
    {
        public Feature Feature { get; private set; }

        protected WasteWaterFeature(Feature BaseFeature)
        {
            Feature = BaseFeature;
        }

        public long FID
        {
            get { return Feature.FID; }
        }

        public string NameNumber
        {
            get { return GetString("NAME_NUMBER"); }
        }

        public string Narrative
        {
            get { return GetString("NARRATIVE"); }
        }

        /// <summary>
        /// Same feature, same object.
        /// </summary>
        public override bool Equals(object Other)
        {
            WasteWaterFeature OtherFeature = Other as WasteWaterFeature;
            return OtherFeature != null && ReferenceEquals(OtherFeature.Feature, Feature);
        }

        public override int GetHashCode()
        {
            return Feature.GetHashCode();
        }

        protected string GetString(string Name)
        {
            Attribute Value = Feature.Attributes.Get(Name);
            return Value == null || Value.Value == null ? null : Value.ValueString;
        }

        protected double? GetDouble(string Name)
        {
            Attribute Value = Feature.Attributes.Get(Name);
            if (Value == null || Value.Value == null || Value.Value is System.DBNull)
                return null;
            return Value.ValueDouble;
        }

        protected long? GetLong(string Name)
        {
            double? Value = GetDouble(Name);
            return Value.HasValue ? (long?)Value.Value : null;
        }

        /// <summary>
        /// Features of another class of the same database whose link attribute holds a value.
        /// </summary>
        protected IEnumerable<Feature> Related(string ClassName, string LinkAttribute, long Value)
        {
            FeatureClass RelatedClass = Feature.FeatureClass.Database.FeatureClasses[ClassName];
            if (RelatedClass == null)
                return new List<Feature>();
            return RelatedClass.GetFeatures(LinkAttribute + " = " + Value.ToString(CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// A point of the network that sections connect.
    /// </summary>
    public class NodeFeature : WasteWaterFeature
    {
        public NodeFeature(UtilityPoint Point) : base(Point == null ? null : Point.Feature)
        {
        }

        public double? BottomElevation
        {
            get { return GetDouble("BOTTOM_ELEVATION"); }
        }

        public double? Depth
        {
            get { return GetDouble("DEPTH"); }
        }

        /// <summary>
        /// Sections that end at this node.
        /// </summary>
        public IEnumerable<Section> InputSections
        {
            get { return Related("WW_SECTION", "FID_END_MANHOLE", FID).Select(f => new Section(f)).ToList(); }
        }

        /// <summary>
        /// Sections that start at this node.
        /// </summary>
        public IEnumerable<Section> OutputSections
        {
            get { return Related("WW_SECTION", "FID_START_MANHOLE", FID).Select(f => new Section(f)).ToList(); }
        }

        public List<Marker> Markers
        {
            get { return Related("WW_MARKER", "FID_PARENT", FID).Select(f => new Marker(f)).ToList(); }
        }
    }

    public class Manhole : NodeFeature
    {
        public Manhole(UtilityPoint Point) : base(Point)
        {
        }

        public List<HydFreeOutfall> HydFreeOutfalls
        {
            get { return Related("WW_HYD_FREE_OUTFALL", "FID_PARENT", FID).Select(f => new HydFreeOutfall(f)).ToList(); }
        }
    }

    public class IntermediatePoint : NodeFeature
    {
        public IntermediatePoint(UtilityPoint Point) : base(Point)
        {
        }
    }

    public class Fitting : NodeFeature
    {
        public Fitting(UtilityPoint Point) : base(Point)
        {
        }
    }

    public class Outfall : NodeFeature
    {
        public Outfall(UtilityPoint Point) : base(Point)
        {
        }

        public long? OutfallTypeID
        {
            get { return GetLong("ID_OUTFALL_TYPE"); }
        }

        public double? OutfallCoefficient
        {
            get { return GetDouble("OUTFALL_COEFFICIENT"); }
        }

        public List<HydOutfall> HydOutfalls
        {
            get { return Related("WW_HYD_OUTFALL", "FID_PARENT", FID).Select(f => new HydOutfall(f)).ToList(); }
        }
    }

    public class Pump : NodeFeature
    {
        public Pump(UtilityPoint Point) : base(Point)
        {
        }

        public List<HydPump> HydPumps
        {
            get { return Related("WW_HYD_PUMP", "FID_PARENT", FID).Select(f => new HydPump(f)).ToList(); }
        }
    }

    public class Discharge : NodeFeature
    {
        public Discharge(UtilityPoint Point) : base(Point)
        {
        }

        public long? DischargeTypeID
        {
            get { return GetLong("ID_DISCHARGE_TYPE"); }
        }

        public double? MinThresholdElevation
        {
            get { return GetDouble("MIN_THRESHOLD_ELEVATION"); }
        }

        public double? MaxThresholdElevation
        {
            get { return GetDouble("MAX_THRESHOLD_ELEVATION"); }
        }

        public double? LengthThreshold
        {
            get { return GetDouble("LENGTH_THRESHOLD"); }
        }

        public double? WidthOpening
        {
            get { return GetDouble("WIDTH_OPENING"); }
        }

        public List<HydDischarge> HydDischarges
        {
            get { return Related("WW_HYD_DISCHARGE", "FID_PARENT", FID).Select(f => new HydDischarge(f)).ToList(); }
        }
    }

    /// <summary>
    /// Ground marker (cover) of a point.
    /// </summary>
    public class Marker : WasteWaterFeature
    {
        public Marker(Feature BaseFeature) : base(BaseFeature)
        {
        }

        public double? GroundElevation
        {
            get { return GetDouble("GROUND_ELEVATION"); }
        }
    }

    /// <summary>
    /// Hydraulic free outfall of a manhole.
    /// </summary>
    public class HydFreeOutfall : WasteWaterFeature
    {
        public HydFreeOutfall(Feature BaseFeature) : base(BaseFeature)
        {
        }

        public long? BoundaryConditionID
        {
            get { return GetLong("ID_BOUNDARY_CONDITION"); }
        }

        public double? ConstantWaterLevel
        {
            get { return GetDouble("CONSTANT_WATER_LEVEL"); }
        }
    }

    /// <summary>
    /// Hydraulic record of a structure between an input and an output manhole.
    /// </summary>
    public abstract class HydConnection : WasteWaterFeature
    {
        protected HydConnection(Feature BaseFeature) : base(BaseFeature)
        {
        }

        public long? InputManholeFID
        {
            get { return GetLong("FID_INPUT_MANHOLE"); }
        }

        public long? OutputManholeFID
        {
            get { return GetLong("FID_OUTPUT_MANHOLE"); }
        }

        public string InputManhole
        {
            get { return GetString("INPUT_MANHOLE"); }
        }

        public string OutputManhole
        {
            get { return GetString("OUTPUT_MANHOLE"); }
        }
    }

    public class HydOutfall : HydConnection
    {
        public HydOutfall(Feature BaseFeature) : base(BaseFeature)
        {
        }

        public double? Depth
        {
            get { return GetDouble("DEPTH"); }
        }

        public double? DischargeCoefficient
        {
            get { return GetDouble("DISCHARGE_COEFFICIENT"); }
        }
    }

    public class HydPump : HydConnection
    {
        public HydPump(Feature BaseFeature) : base(BaseFeature)
        {
        }
    }

    public class HydDischarge : HydConnection
    {
        public HydDischarge(Feature BaseFeature) : base(BaseFeature)
        {
        }

        public double? OverallCoefficient
        {
            get { return GetDouble("OVERALL_COEFFICIENT"); }
        }
    }

    /// <summary>
    /// A section (pipe or channel) between two points of class WW_POINT.
    /// </summary>
    public class Section : WasteWaterFeature
    {
        public Section(Feature BaseFeature) : base(BaseFeature)
        {
        }

        public NodeFeature StartManhole
        {
            get { return GetNode("FID_START_MANHOLE"); }
        }

        public NodeFeature EndManhole
        {
            get { return GetNode("FID_END_MANHOLE"); }
        }

        public long? ProfileID { get { return GetLong("ID_PROFILE"); } }
        public double? Dimension1 { get { return GetDouble("DIMENSION_1"); } }
        public double? Dimension2 { get { return GetDouble("DIMENSION_2"); } }
        public double? DiameterInside { get { return GetDouble("DIAMETER_INSIDE"); } }
        public double? DiameterOutside { get { return GetDouble("DIAMETER_OUTSIDE"); } }
        public double? Thickness { get { return GetDouble("THICKNESS"); } }
        public double? InputZ { get { return GetDouble("INPUT_Z"); } }
        public double? InputStep { get { return GetDouble("INPUT_STEP"); } }
        public double? StartZ { get { return GetDouble("START_Z"); } }
        public double? PipeLength { get { return GetDouble("PIPE_LENGTH"); } }
        public double? TotalLength { get { return GetDouble("TOTAL_LENGTH"); } }
        public double? Distance { get { return GetDouble("DISTANCE"); } }
        public double? HydraulicFriction { get { return GetDouble("HYDRAULIC_FRICTION"); } }
        public double? OutputZ { get { return GetDouble("OUTPUT_Z"); } }
        public double? FallHeight { get { return GetDouble("FALL_HEIGHT"); } }
        public double? EndZ { get { return GetDouble("END_Z"); } }
        public double? MaxFlow { get { return GetDouble("MAX_FLOW"); } }

        /// <summary>
        /// The point of class WW_POINT whose FID the attribute holds, or null.
        /// </summary>
        private NodeFeature GetNode(string Name)
        {
            long? NodeFID = GetLong(Name);
            FeatureClass Points = Feature.FeatureClass.Database.FeatureClasses["WW_POINT"];
            Feature Found = NodeFID.HasValue && Points != null ? Points.FirstOrDefault(f => f.FID == NodeFID.Value) : null;
            return Found == null ? null : new NodeFeature(new UtilityPoint(Found));
        }
    }
}
