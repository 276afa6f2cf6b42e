/*
 * Holds physical and flow property records for a conveyance link as value-type structs; a new
 * instance has every field at zero until InitDefaults is called on the variable itself.
 */
namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links
{
    public struct CONVEYANCE_PHYSICAL_PROPERTIES
    {
        public double Length;
        public double InletInvertElevation;
        public double OutletInvertElevation;
        public double ManningRoughness;

        /// <summary>
        /// Both invert elevations are given the same value, so a default link has no drop between
        /// inlet and outlet.
        /// </summary>
        public void InitDefaults()
        {
            Length = 400.0;
            InletInvertElevation = 0.0;
            OutletInvertElevation = 0.0;
            ManningRoughness = 0.015;
        }
    }

    public struct CONVEYANCE_FLOW_PROPERTIES
    {
        public double EntranceLosses;
        public double ExitLosses;
        public double AdditionalLosses;
        public double IntialFlow;
        public double MaxFlow;

        public void InitDefaults()
        {
            EntranceLosses = 0.5;
            ExitLosses = 0.5;
            AdditionalLosses = 0.0;
            IntialFlow = 0.0;
            MaxFlow = 0.0;
        }
    }
}
