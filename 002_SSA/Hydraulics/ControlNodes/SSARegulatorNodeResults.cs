/*
 * Holds a control node's peak flow and the time at which it occurred.
 */
using System;

namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes
{
	public struct CONTROL_NODE_RESULTS
	{
		public double PeakFlow; 
		public TimeSpan TimeOfMaxOccurance; 
	} 
}
