/*
 * Stores a trapezoidal weir's two settings, which InitDefaults sets to 2.6 and 1.0.
 */
namespace Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes
{
	public struct WEIR_TRAPEZOIDAL_PROPS
	{
		public double EndCofficent;
		public double SideSlope;
		public void InitDefaults()
		{
			EndCofficent = 2.6;
			SideSlope = 1.0;
		}
	}
}
