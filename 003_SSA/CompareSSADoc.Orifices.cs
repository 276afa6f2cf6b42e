/*
 * Reports attribute changes for orifices present in both the current and the previous document by
 * pairing them on matching Label values and adding one ChangedData record to m_UpdatedData for
 * each changed attribute. Each attribute gets its own label join and filter, so an orifice with
 * three changed attributes yields three records, and records are grouped by attribute rather than
 * by orifice. Orifices whose label exists in only one list produce nothing here. The crest check
 * depends on m_ProjectMode: elevation mode compares raw crest elevations, depth mode compares
 * crest height above the from node's invert.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes;

namespace Autodesk.SOLLETRO.SSA.Data.Compare
{
	public partial class CompareSSADoc : ICompareSSADoc
	{
		#region CheckForModification Functions
		
		/// <summary>
		/// Both sequences are enumerated again by each of the seven joins, so they must yield the
		/// same items on every pass. Every orifice needs a non-null FromNode and ToNode, or the
		/// node and depth checks throw. Duplicate labels pair every current item with every
		/// previous item sharing that label, which multiplies the records.
		/// </summary>
		private void CheckOrificeForModification(IEnumerable<Orifice> ExistingDocListOrifice, IEnumerable<Orifice> PreviousDocListOrifice)
		{
			// A from node counts as changed when either its label or its NodeType differs, so two
			// nodes that share a label but differ in type still count as a change.
			var enumerable = ExistingDocListOrifice.Join(PreviousDocListOrifice, (Orifice CurrOrifice) => CurrOrifice.Label, (Orifice PrevOrifice) => PrevOrifice.Label, (Orifice CurrOrifice, Orifice PrevOrifice) => new { CurrOrifice, PrevOrifice }).Where(pair => pair.CurrOrifice.FromNode.Label != pair.PrevOrifice.FromNode.Label || !(pair.CurrOrifice.FromNode.NodeType == pair.PrevOrifice.FromNode.NodeType)).Select(pair => new { pair.CurrOrifice, pair.PrevOrifice });
			foreach (var item in enumerable)
			{
				ChangedData changedData = new ChangedData();
				changedData.Status = STATUS_TYPE.MODIFIED;
				changedData.EntityHandle = item.CurrOrifice.EntityHandle;
				changedData.EntityLabel = item.CurrOrifice.Label;
				changedData.EntityType = COMPARABLE_ENTITY_TYPE.ORIFICE;
				changedData.AttributeType = (short)ORIFICE_ATTRIBUTES.FROM_NODE;
				// Only labels are recorded, so a change of node type alone shows identical initial
				// and final values.
				changedData.FinalValue = item.CurrOrifice.FromNode.Label;
				changedData.InitialValue = item.PrevOrifice.FromNode.Label;
				changedData.ExistingObject = item.CurrOrifice;
				changedData.PreviousObject = item.PrevOrifice;
				m_UpdatedData.Add(changedData);
			}
			// The to node is checked the same way as the from node and recorded under TO_NODE.
			var enumerable2 = ExistingDocListOrifice.Join(PreviousDocListOrifice, (Orifice CurrOrifice) => CurrOrifice.Label, (Orifice PrevOrifice) => PrevOrifice.Label, (Orifice CurrOrifice, Orifice PrevOrifice) => new { CurrOrifice, PrevOrifice }).Where(pair => pair.CurrOrifice.ToNode.Label != pair.PrevOrifice.ToNode.Label || !(pair.CurrOrifice.ToNode.NodeType == pair.PrevOrifice.ToNode.NodeType)).Select(pair => new { pair.CurrOrifice, pair.PrevOrifice });
			foreach (var item2 in enumerable2)
			{
				ChangedData changedData2 = new ChangedData();
				changedData2.Status = STATUS_TYPE.MODIFIED;
				changedData2.EntityHandle = item2.CurrOrifice.EntityHandle;
				changedData2.EntityLabel = item2.CurrOrifice.Label;
				changedData2.EntityType = COMPARABLE_ENTITY_TYPE.ORIFICE;
				changedData2.AttributeType = (short)ORIFICE_ATTRIBUTES.TO_NODE;
				changedData2.FinalValue = item2.CurrOrifice.ToNode.Label;
				changedData2.InitialValue = item2.PrevOrifice.ToNode.Label;
				changedData2.ExistingObject = item2.CurrOrifice;
				changedData2.PreviousObject = item2.PrevOrifice;
				m_UpdatedData.Add(changedData2);
			}
			// Descriptions are compared as strings and stored as they are, without ToString
			// conversion.
			foreach (var item3 in ExistingDocListOrifice.Join(PreviousDocListOrifice, (Orifice CurrOrifice) => CurrOrifice.Label, (Orifice PrevOrifice) => PrevOrifice.Label, (Orifice CurrOrifice, Orifice PrevOrifice) => new { CurrOrifice, PrevOrifice }).Where(pair => pair.CurrOrifice.Description != pair.PrevOrifice.Description).Select(pair => new { pair.CurrOrifice, pair.PrevOrifice }))
			{
				ChangedData changedData3 = new ChangedData();
				changedData3.Status = STATUS_TYPE.MODIFIED;
				changedData3.EntityHandle = item3.CurrOrifice.EntityHandle;
				changedData3.EntityLabel = item3.CurrOrifice.Label;
				changedData3.EntityType = COMPARABLE_ENTITY_TYPE.ORIFICE;
				changedData3.AttributeType = (short)ORIFICE_ATTRIBUTES.DESCRIPTION;
				changedData3.FinalValue = item3.CurrOrifice.Description;
				changedData3.InitialValue = item3.PrevOrifice.Description;
				changedData3.ExistingObject = item3.CurrOrifice;
				changedData3.PreviousObject = item3.PrevOrifice;
				m_UpdatedData.Add(changedData3);
			}
			// Only ELEVATION and DEPTH produce a crest record; in any other mode crest changes are
			// not reported.
			switch (m_ProjectMode)
			{
			case PROJECT_MODE.ELEVATION:
			{
				// Built as a projection straight into ChangedData and added with AddRange, which
				// is where the query actually runs.
				var collection5 = ExistingDocListOrifice.Join(PreviousDocListOrifice, (Orifice CurrOrifice) => CurrOrifice.Label, (Orifice PrevOrifice) => PrevOrifice.Label, (Orifice CurrOrifice, Orifice PrevOrifice) => new { CurrOrifice, PrevOrifice }).Where(pair => pair.CurrOrifice.CrestElevation != pair.PrevOrifice.CrestElevation).Select(pair => new ChangedData
				{
					Status = STATUS_TYPE.MODIFIED,
					EntityHandle = pair.CurrOrifice.EntityHandle,
					EntityLabel = pair.CurrOrifice.Label,
					EntityType = COMPARABLE_ENTITY_TYPE.ORIFICE,
					AttributeType = (short)ORIFICE_ATTRIBUTES.CREST_ELEVATION,
					FinalValue = pair.CurrOrifice.CrestElevation.ToString(),
					InitialValue = pair.PrevOrifice.CrestElevation.ToString(),
					ExistingObject = pair.CurrOrifice,
					PreviousObject = pair.PrevOrifice
				});
				m_UpdatedData.AddRange(collection5);
				break;
			}
			case PROJECT_MODE.DEPTH:
			{
				// Crest height is CrestElevation minus the from node's InvertElevation, so raising
				// both by the same amount reports nothing. For example, a previous crest of 104
				// over an invert of 99 gives 5, and a current crest of 105 over an invert of 100
				// also gives 5, so no record is added.
				var collection4 = ExistingDocListOrifice.Join(PreviousDocListOrifice, (Orifice CurrOrifice) => CurrOrifice.Label, (Orifice PrevOrifice) => PrevOrifice.Label, (Orifice CurrOrifice, Orifice PrevOrifice) => new { CurrOrifice, PrevOrifice }).Where(pair => pair.CurrOrifice.CrestElevation - pair.CurrOrifice.FromNode.InvertElevation != pair.PrevOrifice.CrestElevation - pair.PrevOrifice.FromNode.InvertElevation).Select(pair => new ChangedData
				{
					Status = STATUS_TYPE.MODIFIED,
					EntityHandle = pair.CurrOrifice.EntityHandle,
					EntityLabel = pair.CurrOrifice.Label,
					EntityType = COMPARABLE_ENTITY_TYPE.ORIFICE,
					AttributeType = (short)ORIFICE_ATTRIBUTES.CREST_HEIGHT,
					FinalValue = (pair.CurrOrifice.CrestElevation - pair.CurrOrifice.FromNode.InvertElevation).ToString(),
					InitialValue = (pair.PrevOrifice.CrestElevation - pair.PrevOrifice.FromNode.InvertElevation).ToString(),
					ExistingObject = pair.CurrOrifice,
					PreviousObject = pair.PrevOrifice
				});
				m_UpdatedData.AddRange(collection4);
				break;
			}
			}
			// Type values are compared with != and recorded as their ToString text.
			var enumerable3 = ExistingDocListOrifice.Join(PreviousDocListOrifice, (Orifice CurrOrifice) => CurrOrifice.Label, (Orifice PrevOrifice) => PrevOrifice.Label, (Orifice CurrOrifice, Orifice PrevOrifice) => new { CurrOrifice, PrevOrifice }).Where(pair => pair.CurrOrifice.Type != pair.PrevOrifice.Type).Select(pair => new { pair.CurrOrifice, pair.PrevOrifice });
			foreach (var item4 in enumerable3)
			{
				ChangedData changedData4 = new ChangedData();
				changedData4.Status = STATUS_TYPE.MODIFIED;
				changedData4.EntityHandle = item4.CurrOrifice.EntityHandle;
				changedData4.EntityLabel = item4.CurrOrifice.Label;
				changedData4.EntityType = COMPARABLE_ENTITY_TYPE.ORIFICE;
				changedData4.AttributeType = (short)ORIFICE_ATTRIBUTES.TYPE;
				changedData4.FinalValue = item4.CurrOrifice.Type.ToString();
				changedData4.InitialValue = item4.PrevOrifice.Type.ToString();
				changedData4.ExistingObject = item4.CurrOrifice;
				changedData4.PreviousObject = item4.PrevOrifice;
				m_UpdatedData.Add(changedData4);
			}
			// The shape kind is recorded under the Shape_TYPE attribute, which keeps the spelling
			// of that enum member.
			var enumerable4 = ExistingDocListOrifice.Join(PreviousDocListOrifice, (Orifice CurrOrifice) => CurrOrifice.Label, (Orifice PrevOrifice) => PrevOrifice.Label, (Orifice CurrOrifice, Orifice PrevOrifice) => new { CurrOrifice, PrevOrifice }).Where(pair => pair.CurrOrifice.ShapeType != pair.PrevOrifice.ShapeType).Select(pair => new { pair.CurrOrifice, pair.PrevOrifice });
			foreach (var item5 in enumerable4)
			{
				ChangedData changedData5 = new ChangedData();
				changedData5.Status = STATUS_TYPE.MODIFIED;
				changedData5.EntityHandle = item5.CurrOrifice.EntityHandle;
				changedData5.EntityLabel = item5.CurrOrifice.Label;
				changedData5.EntityType = COMPARABLE_ENTITY_TYPE.ORIFICE;
				changedData5.AttributeType = (short)ORIFICE_ATTRIBUTES.Shape_TYPE;
				changedData5.FinalValue = item5.CurrOrifice.ShapeType.ToString();
				changedData5.InitialValue = item5.PrevOrifice.ShapeType.ToString();
				changedData5.ExistingObject = item5.CurrOrifice;
				changedData5.PreviousObject = item5.PrevOrifice;
				m_UpdatedData.Add(changedData5);
			}
			// ShapeProperties is compared with the != operator of its own type, and each side's
			// ToString text is what ends up in the record.
			var enumerable5 = ExistingDocListOrifice.Join(PreviousDocListOrifice, (Orifice CurrOrifice) => CurrOrifice.Label, (Orifice PrevOrifice) => PrevOrifice.Label, (Orifice CurrOrifice, Orifice PrevOrifice) => new { CurrOrifice, PrevOrifice }).Where(pair => pair.CurrOrifice.ShapeProperties != pair.PrevOrifice.ShapeProperties).Select(pair => new { pair.CurrOrifice, pair.PrevOrifice });
			foreach (var item6 in enumerable5)
			{
				ChangedData changedData6 = new ChangedData();
				changedData6.Status = STATUS_TYPE.MODIFIED;
				changedData6.EntityHandle = item6.CurrOrifice.EntityHandle;
				changedData6.EntityLabel = item6.CurrOrifice.Label;
				changedData6.EntityType = COMPARABLE_ENTITY_TYPE.ORIFICE;
				changedData6.AttributeType = (short)ORIFICE_ATTRIBUTES.SHAPE_PROPERTIES;
				changedData6.FinalValue = item6.CurrOrifice.ShapeProperties.ToString();
				changedData6.InitialValue = item6.PrevOrifice.ShapeProperties.ToString();
				changedData6.ExistingObject = item6.CurrOrifice;
				changedData6.PreviousObject = item6.PrevOrifice;
				// Records are appended after all earlier attribute groups, which keeps the fixed
				// order: from node, to node, description, crest, type, shape type, shape
				// properties.
				m_UpdatedData.Add(changedData6);
			}
		}
		#endregion
	}
}
