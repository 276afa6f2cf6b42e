/*
 * Finds weirs present in both a current and a previous weir collection, paired by equal Label, and
 * appends one MODIFIED ChangedData record per changed attribute to the m_UpdatedData field. Each
 * attribute gets its own join-and-filter pass, so a weir with three changed attributes yields
 * three records, in order: from node, to node, description, crest, type, shape. The crest check
 * depends on m_ProjectMode, comparing either absolute crest elevation or crest height above the
 * from-node invert. A weir found in only one collection is dropped by the inner join and produces
 * nothing here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using Autodesk.SOLLETRO.SSA.Data.Hydraulics;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.Data.Compare
{

	#region Public Enumerations

	#endregion

	#region Public Strucs

	#endregion

	#region Public Types

	public partial class CompareSSADoc : ICompareSSADoc
	{
		/// <summary>
		/// Both sequences are enumerated once per attribute pass. If a label repeats in either
		/// list, the join pairs every match, so one change can produce several records. FromNode
		/// and ToNode must be non-null on every matched weir, because their members are read.
		/// </summary>
		private void CheckWeirForModification( IEnumerable<Weir> ExistingDocListWeir, IEnumerable<Weir> PreviousDocListWeir )
		{
			// A change of either the node label or its node type counts. Only labels are recorded,
			// so a type-only change gives a record whose initial and final values are equal.
			var modifiedFromNodeObjects =
			from CurrWeir in ExistingDocListWeir
			join PrevWeir in PreviousDocListWeir on CurrWeir.Label equals PrevWeir.Label
			where ( ( CurrWeir.FromNode.Label != PrevWeir.FromNode.Label ) || ( CurrWeir.FromNode.NodeType != PrevWeir.FromNode.NodeType ) )
			select new
			{
				CurrWeir = CurrWeir,
				PrevWeir = PrevWeir
			};

			foreach ( var v in modifiedFromNodeObjects )
			{
				ChangedData objectData = new ChangedData();

				objectData.Status = STATUS_TYPE.MODIFIED;
				objectData.EntityHandle = v.CurrWeir.EntityHandle;
				objectData.EntityLabel = v.CurrWeir.Label;
				objectData.EntityType = COMPARABLE_ENTITY_TYPE.WEIR;
				objectData.AttributeType = (int)WEIR_ATTRIBUTES.FROM_NODE;
				objectData.FinalValue = v.CurrWeir.FromNode.Label;
				objectData.InitialValue = v.PrevWeir.FromNode.Label;
				objectData.ExistingObject = v.CurrWeir;
				objectData.PreviousObject = v.PrevWeir;

				// Records are only appended. The list is never cleared here, so results from
				// earlier calls stay in it.
				m_UpdatedData.Add( objectData );
			}

			// This pass mirrors the from-node pass on ToNode and records WEIR_ATTRIBUTES.TO_NODE.
			var modifiedToNodeObjects =
			from CurrWeir in ExistingDocListWeir
			join PrevWeir in PreviousDocListWeir on CurrWeir.Label equals PrevWeir.Label
			where ( ( CurrWeir.ToNode.Label != PrevWeir.ToNode.Label ) || ( CurrWeir.ToNode.NodeType != PrevWeir.ToNode.NodeType ) )
			select new
			{
				CurrWeir = CurrWeir,
				PrevWeir = PrevWeir
			};

			foreach ( var v in modifiedToNodeObjects )
			{
				ChangedData objectData = new ChangedData();

				objectData.Status = STATUS_TYPE.MODIFIED;
				objectData.EntityHandle = v.CurrWeir.EntityHandle;
				objectData.EntityLabel = v.CurrWeir.Label;
				objectData.EntityType = COMPARABLE_ENTITY_TYPE.WEIR;
				objectData.AttributeType = (int)WEIR_ATTRIBUTES.TO_NODE;
				objectData.FinalValue = v.CurrWeir.ToNode.Label;
				objectData.InitialValue = v.PrevWeir.ToNode.Label;
				objectData.ExistingObject = v.CurrWeir;
				objectData.PreviousObject = v.PrevWeir;

				m_UpdatedData.Add( objectData );
			}

			// The two descriptions are compared with the != operator, and each value is stored
			// unchanged as the final or initial value.
			var modifiedDescriptionObjects =
			from CurrWeir in ExistingDocListWeir
			join PrevWeir in PreviousDocListWeir on CurrWeir.Label equals PrevWeir.Label
			where ( CurrWeir.Description != PrevWeir.Description )
			select new
			{
				CurrWeir = CurrWeir,
				PrevWeir = PrevWeir
			};

			foreach ( var v in modifiedDescriptionObjects )
			{
				ChangedData objectData = new ChangedData();

				objectData.Status = STATUS_TYPE.MODIFIED;
				objectData.EntityHandle = v.CurrWeir.EntityHandle;
				objectData.EntityLabel = v.CurrWeir.Label;
				objectData.EntityType = COMPARABLE_ENTITY_TYPE.WEIR;
				objectData.AttributeType = (int)WEIR_ATTRIBUTES.DESCRIPTION;
				objectData.FinalValue = v.CurrWeir.Description;
				objectData.InitialValue = v.PrevWeir.Description;
				objectData.ExistingObject = v.CurrWeir;
				objectData.PreviousObject = v.PrevWeir;

				m_UpdatedData.Add( objectData );
			}

			// In elevation mode, the absolute crest elevations are compared and reported as
			// CREST_ELEVATION.
			if ( m_ProjectMode == PROJECT_MODE.ELEVATION )
			{
				var modifiedInvertObjects =
				from CurrWeir in ExistingDocListWeir
				join PrevWeir in PreviousDocListWeir on CurrWeir.Label equals PrevWeir.Label
				where ( CurrWeir.CrestInvertElevation != PrevWeir.CrestInvertElevation )
				select new ChangedData
				{
					Status = STATUS_TYPE.MODIFIED,
					EntityHandle = CurrWeir.EntityHandle,
					EntityLabel = CurrWeir.Label,
					EntityType = COMPARABLE_ENTITY_TYPE.WEIR,
					AttributeType = (int)WEIR_ATTRIBUTES.CREST_ELEVATION,
					FinalValue = CurrWeir.CrestInvertElevation.ToString(),
					InitialValue = PrevWeir.CrestInvertElevation.ToString(),
					ExistingObject = CurrWeir,
					PreviousObject = PrevWeir
				};

				// AddRange enumerates the deferred query at this point, so its records land after
				// the description records.
				m_UpdatedData.AddRange( modifiedInvertObjects );
			}
			else
			{
				// In any other mode, the crest is measured relative to the weir's own from-node
				// invert. For example, current 105.0 − 100.0 = 5.0 against previous 104.0 − 99.0 =
				// 5.0 gives no record, even though both elevations moved.
				var modifiedInvertObjects =
				from CurrWeir in ExistingDocListWeir
				join PrevWeir in PreviousDocListWeir on CurrWeir.Label equals PrevWeir.Label
				where ( ( CurrWeir.CrestInvertElevation - CurrWeir.FromNode.InvertElevation ) != ( PrevWeir.CrestInvertElevation - PrevWeir.FromNode.InvertElevation ) )
				select new ChangedData
				{
					Status = STATUS_TYPE.MODIFIED,
					EntityHandle = CurrWeir.EntityHandle,
					EntityLabel = CurrWeir.Label,
					EntityType = COMPARABLE_ENTITY_TYPE.WEIR,
					AttributeType = (int)WEIR_ATTRIBUTES.CREST_INLET_OFFSET,
					FinalValue = (CurrWeir.CrestInvertElevation - CurrWeir.FromNode.InvertElevation).ToString(),
					InitialValue = (PrevWeir.CrestInvertElevation - PrevWeir.FromNode.InvertElevation).ToString(),
					ExistingObject = CurrWeir,
					PreviousObject = PrevWeir
				};

				m_UpdatedData.AddRange( modifiedInvertObjects );
			}

			// Type values are compared directly. Each record stores the type's ToString name with
			// underscores turned into spaces and passed through ToTitleCase.
			var modifiedTypeObjects =
			from CurrWeir in ExistingDocListWeir
			join PrevWeir in PreviousDocListWeir on CurrWeir.Label equals PrevWeir.Label
			where ( CurrWeir.Type != PrevWeir.Type )
			select new
			{
				CurrWeir = CurrWeir,
				PrevWeir = PrevWeir
			};

			foreach ( var v in modifiedTypeObjects )
			{
				ChangedData objectData = new ChangedData();

				objectData.Status = STATUS_TYPE.MODIFIED;
				objectData.EntityHandle = v.CurrWeir.EntityHandle;
				objectData.EntityLabel = v.CurrWeir.Label;
				objectData.EntityType = COMPARABLE_ENTITY_TYPE.WEIR;
				objectData.AttributeType = (int)WEIR_ATTRIBUTES.TYPE;
				objectData.FinalValue = v.CurrWeir.Type.ToString().Replace( "_", " " ).ToTitleCase();
				objectData.InitialValue = v.PrevWeir.Type.ToString().Replace( "_", " " ).ToTitleCase();
				objectData.ExistingObject = v.CurrWeir;
				objectData.PreviousObject = v.PrevWeir;

				m_UpdatedData.Add( objectData );
			}

			// ShapeProps are compared with the != operator. Each record stores the ToString text
			// of the current and previous shape values.
			var modifiedShapeObjects =
			from CurrWeir in ExistingDocListWeir
			join PrevWeir in PreviousDocListWeir on CurrWeir.Label equals PrevWeir.Label
			where ( CurrWeir.ShapeProps != PrevWeir.ShapeProps )
			select new
			{
				CurrWeir = CurrWeir,
				PrevWeir = PrevWeir
			};

			foreach ( var v in modifiedShapeObjects )
			{
				ChangedData objectData = new ChangedData();

				objectData.Status = STATUS_TYPE.MODIFIED;
				objectData.EntityHandle = v.CurrWeir.EntityHandle;
				objectData.EntityLabel = v.CurrWeir.Label;
				objectData.EntityType = COMPARABLE_ENTITY_TYPE.WEIR;
				objectData.AttributeType = (int)WEIR_ATTRIBUTES.SHAPE_PROPERTIES;
				objectData.FinalValue = v.CurrWeir.ShapeProps.ToString();
				objectData.InitialValue = v.PrevWeir.ShapeProps.ToString();
				objectData.ExistingObject = v.CurrWeir;
				objectData.PreviousObject = v.PrevWeir;

				m_UpdatedData.Add( objectData );
			}
		}
	}
	#endregion
}
