/*
 * Groups HEC-1 hydrology inputs as plain value structs: unit hydrograph options with base flow
 * settings, a cross-section curve, kinematic wave routing, initial abstraction values and RTK
 * parameter triples. UNIT_HYDRO_GRAPH_DATA holds one RTK set and one abstraction set for each of
 * the short, medium and long terms. Assigning one of these structs copies its fields, but a field
 * of class type still refers to the same object.
 */
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;

namespace Autodesk.SOLLETRO.SSA.Data.Hydrology
{
	public struct HEC1
	{
		public CLARK Clark; 
		public SNYDER Snyder;
		public USERDEFINED_UH UserDefinedUH; 
		public SCS_DIMENSIONLESS SCSDimensionless; 
		public KINEMATICWAVE KinematicWave; 
		public bool IsBaseFlow;
		public double InitialBaseFlow; 
		public double RecessionBaseFlow; 
		public double RecessionConstant; 
	}

	public struct HEC1XSECTIONCURVE
	{
		public IrregularXSect XSectCurve;
	}
	

	public struct INITAL_ABSTRACTION_PARAMETERS
	{
		public double MaxDepth; 
		public double RecoveryRate; 
		public double IntialDepth; 
	}

	public struct KINEMATICWAVE
	{
		public HEC1_ROUTING_METHOD RoutingMethod; 
	}

	public struct RTK_PARAMETERS
	{
		public double ResponseRatio; 
		public double TimeToPeak; 
		public double RecessionLimbRatio; 
	}

	public struct UNIT_HYDRO_GRAPH_DATA
	{
		public bool IsEnabled;
		public RTK_PARAMETERS RTKShortTermsParams;
		public RTK_PARAMETERS RTKMediumTermsParams;
		public RTK_PARAMETERS RTKLongTermsParams;
		public INITAL_ABSTRACTION_PARAMETERS IntialShortTermParams;
		public INITAL_ABSTRACTION_PARAMETERS IntialMediumTermParams;
		public INITAL_ABSTRACTION_PARAMETERS IntialLongTermParams;
	}
}
