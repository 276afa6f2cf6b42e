/*
 * Holds a conveyance link's peak results: velocity, flow and depth ratios, surcharge time and peak
 * flow.
 */
namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links
{
    public struct CONVEYANCE_RESULTS
    {
        public double MaxVelocityAttained;
        public double MaxDesignFlowRatio;
        public double MaxTotalDepthRatio;
        public int TotalTimeSurcharged;
        public double PekFlowDuringAnalysis;           
    }
}
