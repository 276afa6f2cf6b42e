/*
 * Holds a node's maximum depth and elevation, peak inflow and flooding results.
 */
using System;

namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes
{
		public struct NODE_RESULTS
		{
			public double MaxWaterDepth; 
			public double MaxWaterElevation; 
			public double PeakInflow;
			public double TotalFloodedVolume;
			public double MaxFloodedOverFlow;
			public TimeSpan TotalTimeFlooded;
		}
}
