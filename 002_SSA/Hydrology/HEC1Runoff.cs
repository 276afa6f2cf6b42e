/*
 * Holds the inputs for an HEC1 runoff setup: a user-defined unit hydrograph, a channel and a
 * subarea, each kept as private fields behind pass-through properties. The two structs get their
 * starting values only when InitDefaults is called, because a struct made with new or left at its
 * default has every field zero or false. The channel class sets its defaults in its constructor
 * instead. Links to a curve or unit hydrograph are stored as long handles that start at -1, not as
 * object references.
 */
using Autodesk.SOLLETRO.SSA.Data.Shapes;
namespace Autodesk.SOLLETRO.SSA.Data.Hydrology
{
	/// <summary>
	/// Until InitDefaults runs, IsMaricopaCounty is false, LagTime and the handle are 0, and
	/// SGraphType holds the enum's zero value.
	/// </summary>
	public struct USERDEFINED_UH
	{
		private bool m_IsMaricopaCounty;
		private SCURVE_TYPE m_SGraphType;
		private double m_LagTime;
		private long m_UnitHydrographHandle;

		public void InitDefaults()
		{
			this.m_IsMaricopaCounty = false;
			this.m_SGraphType = SCURVE_TYPE.PHOENIX_VALLEY;
			this.m_LagTime = 0.94;
			// The handle starts at -1 rather than 0, the same starting value the channel class
			// gives its cross-section curve handle.
			this.m_UnitHydrographHandle = -1;
		}
		#region Public Properties
		public bool IsMaricopaCounty
		{
			get { return m_IsMaricopaCounty; }
			set { m_IsMaricopaCounty = value; }
		}
		public SCURVE_TYPE SGraphType
		{
			get { return this.m_SGraphType; }
			set { this.m_SGraphType = value; }
		}
		public double LagTime
		{
			get { return this.m_LagTime; }
			set { this.m_LagTime = value; }
		}
		public long UnitHydrographHandle
		{
			get { return this.m_UnitHydrographHandle; }
			set { this.m_UnitHydrographHandle = value; }
		}
		#endregion
	}
	public class CChannelRunoff
	{
		private double m_ChannelLength;
		private double m_ChannelSlope;
		private double m_ManningsRoughness;
		private double m_ContributingArea;
		private bool m_IsCrossSectionCurve;
		private bool m_IsChannelInUse;
		private long m_HEC1XSectionCurveHandle;
		private Shape m_ShapeProps;
		private HEC1_CHANNEL_SHAPE m_ChannelShapeType;
		/// <summary>
		/// The defaults describe a trapezoid channel that is not in use: length 1500, slope 0.01,
		/// roughness 0.03, area 1, no cross-section curve and a fresh Shape.
		/// </summary>
		public CChannelRunoff()
		{
			m_ChannelLength = 1500;
			m_ChannelSlope = 0.01;
			m_ManningsRoughness = 0.03;
			m_ContributingArea = 1;
			m_IsCrossSectionCurve = false;
			m_IsChannelInUse = false;
			m_HEC1XSectionCurveHandle = -1;
			m_ShapeProps = new Shape();
			m_ChannelShapeType = HEC1_CHANNEL_SHAPE.TRAP;
		}
		/// <summary>
		/// Copies all nine fields through the source's properties. ShapeProps is assigned rather
		/// than rebuilt with new, so whether the copy shares it with the source depends on whether
		/// Shape is a class or a struct.
		/// </summary>
		public CChannelRunoff(CChannelRunoff ObjToCopy)
		{
			m_ChannelLength = ObjToCopy.ChannelLength;
			m_ChannelSlope = ObjToCopy.ChannelSlope;
			m_ManningsRoughness = ObjToCopy.ManningsRoughness;
			m_ContributingArea = ObjToCopy.ContributingArea;
			m_IsCrossSectionCurve = ObjToCopy.IsCrossSectionCurve;
			m_IsChannelInUse = ObjToCopy.IsChannelInUse;
			m_HEC1XSectionCurveHandle = ObjToCopy.HEC1XSectionCurveHandle;
			m_ShapeProps = ObjToCopy.ShapeProps;
			m_ChannelShapeType = ObjToCopy.ChannelShapeType;
		}
		#region Public Properties
		public double ChannelLength
		{
			get { return m_ChannelLength; }
			set { m_ChannelLength = value; }
		}
		public double ChannelSlope
		{
			get { return m_ChannelSlope; }
			set { m_ChannelSlope = value; }
		}
		public double ManningsRoughness
		{
			get { return m_ManningsRoughness; }
			set { m_ManningsRoughness = value; }
		}
		public double ContributingArea
		{
			get { return m_ContributingArea; }
			set { m_ContributingArea = value; }
		}
		public bool IsCrossSectionCurve
		{
			get { return m_IsCrossSectionCurve; }
			set { m_IsCrossSectionCurve = value; }
		}
		public bool IsChannelInUse
		{
			get { return m_IsChannelInUse; }
			set { m_IsChannelInUse = value; }
		}
		public long HEC1XSectionCurveHandle
		{
			get { return m_HEC1XSectionCurveHandle; }
			set { m_HEC1XSectionCurveHandle = value; }
		}
		public Shape ShapeProps
		{
			get { return m_ShapeProps; }
			set { m_ShapeProps = value; }
		}
		public HEC1_CHANNEL_SHAPE ChannelShapeType
		{
			get { return m_ChannelShapeType; }
			set { m_ChannelShapeType = value; }
		}
		#endregion
	}
	public struct HEC1SUBAREA
	{
		private HEC1LOSS m_HEC1LossMethod;
		private double m_FlowLength;
		private double m_ManningsRoughness;
		private double m_AverageSlope;
		private double m_ContributingArea;
		private bool m_IsSubareaInUse;

		#region Public Properties
		public HEC1LOSS HEC1LossMethod
		{
			get { return this.m_HEC1LossMethod; }
			set { this.m_HEC1LossMethod = value; }
		}
		public double FlowLength
		{
			get { return this.m_FlowLength; }
			set { this.m_FlowLength = value; }
		}
		public double ManningsRoughness
		{
			get { return this.m_ManningsRoughness; }
			set { this.m_ManningsRoughness = value; }
		}
		public double AverageSlope
		{
			get { return this.m_AverageSlope; }
			set { this.m_AverageSlope = value; }
		}
		public double ContributingArea
		{
			get { return this.m_ContributingArea; }
			set { this.m_ContributingArea = value; }
		}
		public bool IsSubareaInUse
		{
			get { return m_IsSubareaInUse; }
			set { m_IsSubareaInUse = value; }
		}
		#endregion
		/// <summary>
		/// Resets the loss method by calling HEC1LOSS's own InitDefaults on the field itself. It
		/// then sets flow length 200, slope 0.01 and roughness 0.3, and marks the subarea as not in
		/// use.
		/// </summary>
		public void InitDefaults()
		{
			m_HEC1LossMethod.InitDefaults();
			m_FlowLength = 200;
			m_AverageSlope = 0.01;
			m_ManningsRoughness = 0.3;
			m_IsSubareaInUse = false;
		}
	}
}
