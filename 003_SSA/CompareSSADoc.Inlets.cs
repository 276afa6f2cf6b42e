/*
 * Finds inlets whose attributes differ between the existing and the previous document and appends
 * one MODIFIED ChangedData record per changed attribute to m_UpdatedData. Inlets are paired by
 * Label through an inner join, so an inlet present on only one side produces nothing here. Each
 * attribute has its own LINQ query, so both input sequences are enumerated again for every
 * attribute. Which rim check runs depends on m_ProjectMode. Link-valued attributes are turned into
 * readable labels by looking up handles in m_ExistingDocument or m_PreviousDocument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.ElementUtils;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.Utils;
namespace Autodesk.SOLLETRO.SSA.Data.Compare
{
	public partial class CompareSSADoc : Autodesk.SOLLETRO.SSA.Data.Compare.ICompareSSADoc
	{
		/// <summary>
		/// Records are appended in a fixed attribute order: invert, rim or cover, description,
		/// manufacturer, part number, type, location, upstream roadway links, bypass link, insert
		/// point. An inlet changed in three attributes yields three records. If a label occurs more
		/// than once on either side, the join pairs every matching combination, and each pair is
		/// compared separately.
		/// </summary>
		private void CheckInletForModification(IEnumerable<Inlet> ExistingDocListInlet, IEnumerable<Inlet> PreviousDocListInlet)
		{
			// Despite its name, this query keeps pairs whose invert elevations differ. All the
			// later "Same" queries likewise select differences.
			var inletsThatHaveSameInvertElevation =
				from currInlet in ExistingDocListInlet
				join prevInlet in PreviousDocListInlet on currInlet.Label equals prevInlet.Label
				where currInlet.InvertElevation != prevInlet.InvertElevation
				select new {CurrInlet = currInlet, PrevInlet = prevInlet};
			foreach (var inlets in inletsThatHaveSameInvertElevation)
			{
				ChangedData data = new ChangedData();
				data.Status = STATUS_TYPE.MODIFIED;
				data.EntityHandle = inlets.CurrInlet.EntityHandle;
				data.EntityLabel = inlets.CurrInlet.Label;
				data.EntityType = COMPARABLE_ENTITY_TYPE.INLET;
				// AttributeType codes used in this method: 0 invert, 1 rim, 2 cover, 3 type, 4
				// description, 5 manufacturer, 6 part number, 7 bypass link, 8 upstream roadway
				// links, 9 location, 10 insert point.
				data.AttributeType = 0;
				// FinalValue always holds the existing document's value and InitialValue the
				// previous document's.
				data.FinalValue = inlets.CurrInlet.InvertElevation.ToString();
				data.InitialValue = inlets.PrevInlet.InvertElevation.ToString();
				data.ExistingObject = inlets.CurrInlet;
				data.PreviousObject = inlets.PrevInlet;
				this.m_UpdatedData.Add(data);
			}
			// In elevation mode the absolute rim elevation is compared. In any other mode the
			// depth, rim minus invert, is compared instead.
			if (this.m_ProjectMode == PROJECT_MODE.ELEVATION)
			{
				var inletsThatHaveSameRim =
					from currInlet in ExistingDocListInlet
					join prevInlet in PreviousDocListInlet on currInlet.Label equals prevInlet.Label
					where currInlet.RimElevation != prevInlet.RimElevation
					select
						new {CurrInlet = currInlet, PrevInlet = prevInlet};
				this.m_UpdatedData.AddRange(inletsThatHaveSameRim.Select(inlets => new ChangedData
				{
					Status = STATUS_TYPE.MODIFIED,
					EntityHandle = inlets.CurrInlet.EntityHandle,
					EntityLabel = inlets.CurrInlet.Label,
					EntityType = COMPARABLE_ENTITY_TYPE.INLET,
					AttributeType = 1,
					FinalValue = inlets.CurrInlet.RimElevation.ToString(),
					InitialValue = inlets.PrevInlet.RimElevation.ToString(),
					ExistingObject = inlets.CurrInlet,
					PreviousObject = inlets.PrevInlet
				}));
			}
			else
			{
				// The depth check can stay silent even when both elevations moved. For example,
				// rim 10.0 and invert 7.5 against rim 11.0 and invert 8.5 give 2.5 on both sides,
				// so no cover record is added, though the invert record above was already added.
				var inletsThatHaveSameCover =
					from currInlet in ExistingDocListInlet
					join prevInlet in PreviousDocListInlet on currInlet.Label equals prevInlet.Label
					where currInlet.RimElevation - currInlet.InvertElevation != prevInlet.RimElevation - prevInlet.InvertElevation
					select
						new {CurrInlet = currInlet, PrevInlet = prevInlet};
				this.m_UpdatedData.AddRange(inletsThatHaveSameCover.Select(inlets => new ChangedData
				{
					Status = STATUS_TYPE.MODIFIED,
					EntityHandle = inlets.CurrInlet.EntityHandle,
					EntityLabel = inlets.CurrInlet.Label,
					EntityType = COMPARABLE_ENTITY_TYPE.INLET,
					AttributeType = 2,
					FinalValue = (inlets.CurrInlet.RimElevation - inlets.CurrInlet.InvertElevation).ToString(),
					InitialValue = (inlets.PrevInlet.RimElevation - inlets.PrevInlet.InvertElevation).ToString(),
					ExistingObject = inlets.CurrInlet,
					PreviousObject = inlets.PrevInlet
				}));
			}
			var inletsThatHaveSameDescription =
				from currInlet in ExistingDocListInlet
				join prevInlet in PreviousDocListInlet on currInlet.Label equals prevInlet.Label
				where currInlet.Description != prevInlet.Description
				select
					new {CurrInlet = currInlet, PrevInlet = prevInlet};
			foreach (var inlets in inletsThatHaveSameDescription)
			{
				ChangedData data = new ChangedData();
				data.Status = STATUS_TYPE.MODIFIED;
				data.EntityHandle = inlets.CurrInlet.EntityHandle;
				data.EntityLabel = inlets.CurrInlet.Label;
				data.EntityType = COMPARABLE_ENTITY_TYPE.INLET;
				data.AttributeType = 4;
				data.FinalValue = inlets.CurrInlet.Description;
				data.InitialValue = inlets.PrevInlet.Description;
				data.ExistingObject = inlets.CurrInlet;
				data.PreviousObject = inlets.PrevInlet;
				this.m_UpdatedData.Add(data);
			}
			var inletsThatHaveSameManufacturer =
				from currInlet in ExistingDocListInlet
				join prevInlet in PreviousDocListInlet on currInlet.Label equals prevInlet.Label
				where !(currInlet.Manufacturer == prevInlet.Manufacturer)
				select
					new {CurrInlet = currInlet, PrevInlet = prevInlet};
			foreach (var inlets in inletsThatHaveSameManufacturer)
			{
				ChangedData data = new ChangedData();
				data.Status = STATUS_TYPE.MODIFIED;
				data.EntityHandle = inlets.CurrInlet.EntityHandle;
				data.EntityLabel = inlets.CurrInlet.Label;
				data.EntityType = COMPARABLE_ENTITY_TYPE.INLET;
				data.AttributeType = 5;
				// Manufacturer and Type are reported through ToString rather than as raw strings.
				data.FinalValue = inlets.CurrInlet.Manufacturer.ToString();
				data.InitialValue = inlets.PrevInlet.Manufacturer.ToString();
				data.ExistingObject = inlets.CurrInlet;
				data.PreviousObject = inlets.PrevInlet;
				this.m_UpdatedData.Add(data);
			}
			var inletsThatHaveSamePartNumber =
				from currInlet in ExistingDocListInlet
				join prevInlet in PreviousDocListInlet on currInlet.Label equals prevInlet.Label
				where currInlet.PartNumber != prevInlet.PartNumber
				select
					new {CurrInlet = currInlet, PrevInlet = prevInlet};
			foreach (var inlets in inletsThatHaveSamePartNumber)
			{
				ChangedData data = new ChangedData();
				data.Status = STATUS_TYPE.MODIFIED;
				data.EntityHandle = inlets.CurrInlet.EntityHandle;
				data.EntityLabel = inlets.CurrInlet.Label;
				data.EntityType = COMPARABLE_ENTITY_TYPE.INLET;
				data.AttributeType = 6;
				data.FinalValue = inlets.CurrInlet.PartNumber;
				data.InitialValue = inlets.PrevInlet.PartNumber;
				data.ExistingObject = inlets.CurrInlet;
				data.PreviousObject = inlets.PrevInlet;
				this.m_UpdatedData.Add(data);
			}
			var inletsThatHaveSameType =
				from currInlet in ExistingDocListInlet
				join prevInlet in PreviousDocListInlet on currInlet.Label equals prevInlet.Label
				where !(currInlet.Type == prevInlet.Type)
				select
					new {CurrInlet = currInlet, PrevInlet = prevInlet};
			foreach (var inlets in inletsThatHaveSameType)
			{
				ChangedData data = new ChangedData();
				data.Status = STATUS_TYPE.MODIFIED;
				data.EntityHandle = inlets.CurrInlet.EntityHandle;
				data.EntityLabel = inlets.CurrInlet.Label;
				data.EntityType = COMPARABLE_ENTITY_TYPE.INLET;
				data.AttributeType = 3;
				data.FinalValue = inlets.CurrInlet.Type.ToString();
				data.InitialValue = inlets.PrevInlet.Type.ToString();
				data.ExistingObject = inlets.CurrInlet;
				data.PreviousObject = inlets.PrevInlet;
				this.m_UpdatedData.Add(data);
			}
			var inletsThatHaveSameLocation =
				from currInlet in ExistingDocListInlet
				join prevInlet in PreviousDocListInlet on currInlet.Label equals prevInlet.Label
				where !(currInlet.Location == prevInlet.Location)
				select
					new {CurrInlet = currInlet, PrevInlet = prevInlet};
			foreach (var inlets in inletsThatHaveSameLocation)
			{
				ChangedData data = new ChangedData();
				data.Status = STATUS_TYPE.MODIFIED;
				data.EntityHandle = inlets.CurrInlet.EntityHandle;
				data.EntityLabel = inlets.CurrInlet.Label;
				data.EntityType = COMPARABLE_ENTITY_TYPE.INLET;
				data.AttributeType = 9;
				data.FinalValue = inlets.CurrInlet.Location.ToString();
				data.InitialValue = inlets.PrevInlet.Location.ToString();
				data.ExistingObject = inlets.CurrInlet;
				data.PreviousObject = inlets.PrevInlet;
				this.m_UpdatedData.Add(data);
			}
			// Whether the upstream roadway links differ is decided by IsSameUpstreanRoadwayLinks
			// on the two handle collections. The loops below only build the displayed values.
			var inletsThatHaveSameUpstreamRoadwayLink =
				from currInlet in ExistingDocListInlet
				join prevInlet in PreviousDocListInlet on currInlet.Label equals prevInlet.Label
				where (!this.IsSameUpstreanRoadwayLinks(currInlet.UpStreamRoadwayLinkHandle, prevInlet.UpStreamRoadwayLinkHandle))
				select
					new {CurrInlet = currInlet, PrevInlet = prevInlet};
			foreach (var inlets in inletsThatHaveSameUpstreamRoadwayLink)
			{
				ChangedData data = new ChangedData();
				data.Status = STATUS_TYPE.MODIFIED;
				data.EntityHandle = inlets.CurrInlet.EntityHandle;
				data.EntityLabel = inlets.CurrInlet.Label;
				data.EntityType = COMPARABLE_ENTITY_TYPE.INLET;
				data.AttributeType = 8;
				// Each current handle is resolved to a link label in the existing document and
				// joined with ", ". For example, handles whose labels are L1 and L2 give "L1, L2".
				// A handle that resolves to no link adds string.Empty.
				foreach (var roadwayLinkHandle in inlets.CurrInlet.UpStreamRoadwayLinkHandle)
				{
					// IsNullOrEmpty covers the first iteration, whether FinalValue starts null or
					// empty. It also means no separator is added while every label so far has
					// resolved to empty.
					if (!string.IsNullOrEmpty(data.FinalValue))
					{
						data.FinalValue += ", ";
					}
					data.FinalValue += this.m_ExistingDocument.Links.Cast<SOLLETROObject>().GetLabelDef(roadwayLinkHandle, string.Empty);
				}
				// Previous handles are resolved against the previous document's links, so each
				// side's labels come from its own document.
				foreach (var roadwayLinkHandle in inlets.PrevInlet.UpStreamRoadwayLinkHandle)
				{
					if (!string.IsNullOrEmpty(data.InitialValue))
					{
						data.InitialValue += ", ";
					}
					data.InitialValue += this.m_PreviousDocument.Links.Cast<SOLLETROObject>().GetLabelDef(roadwayLinkHandle, string.Empty);
				}
				data.ExistingObject = inlets.CurrInlet;
				data.PreviousObject = inlets.PrevInlet;
				this.m_UpdatedData.Add(data);
			}
			var inletsThatHaveSameByPassLink =
				from currInlet in ExistingDocListInlet
				join prevInlet in PreviousDocListInlet on currInlet.Label equals prevInlet.Label
				where (!this.IsByPassLinkEquals(currInlet.PhysicalProps.ByPassLinkHandle, prevInlet.PhysicalProps.ByPassLinkHandle))
				select
					new {CurrInlet = currInlet, PrevInlet = prevInlet};
			foreach (var inlets in inletsThatHaveSameByPassLink)
			{
				ChangedData data = new ChangedData();
				data.Status = STATUS_TYPE.MODIFIED;
				data.EntityHandle = inlets.CurrInlet.EntityHandle;
				data.EntityLabel = inlets.CurrInlet.Label;
				data.EntityType = COMPARABLE_ENTITY_TYPE.INLET;
				data.AttributeType = 7;
				Link link = null;
				// The bypass handle is looked up by entity handle in the existing document. When
				// no link is found, "*" is shown in place of a label.
				link = this.m_ExistingDocument.GetLink(Autodesk.SOLLETRO.Data.LINK_SEARCH_ON.ON_ENTITY_HANDLE, inlets.CurrInlet.PhysicalProps.ByPassLinkHandle);
				if (link != null)
				{
					data.FinalValue = link.Label;
				}
				else
				{
					data.FinalValue = "*";
				}
				link = null;
				// The previous inlet's handle is looked up in the previous document with the same
				// "*" fallback. This lets a link that was added or removed show as "*" on one
				// side.
				link = this.m_PreviousDocument.GetLink(Autodesk.SOLLETRO.Data.LINK_SEARCH_ON.ON_ENTITY_HANDLE, inlets.PrevInlet.PhysicalProps.ByPassLinkHandle);
				if (link != null)
				{
					data.InitialValue = link.Label;
				}
				else
				{
					data.InitialValue = "*";
				}
				data.ExistingObject = inlets.CurrInlet;
				data.PreviousObject = inlets.PrevInlet;
				this.m_UpdatedData.Add(data);
			}
			var inletsThatHaveSameInsertPoint =
				from currInlet in ExistingDocListInlet
				join prevInlet in PreviousDocListInlet on currInlet.Label equals prevInlet.Label
				where currInlet.InsertPoint != prevInlet.InsertPoint
				select
					new {CurrInlet = currInlet, PrevInlet = prevInlet};
			foreach (var inlets in inletsThatHaveSameInsertPoint)
			{
				ChangedData data = new ChangedData();
				data.Status = STATUS_TYPE.MODIFIED;
				data.EntityHandle = inlets.CurrInlet.EntityHandle;
				data.EntityLabel = inlets.CurrInlet.Label;
				data.EntityType = COMPARABLE_ENTITY_TYPE.INLET;
				data.AttributeType = 10;
				data.FinalValue = inlets.CurrInlet.InsertPoint.ToString();
				data.InitialValue = inlets.PrevInlet.InsertPoint.ToString();
				data.ExistingObject = inlets.CurrInlet;
				data.PreviousObject = inlets.PrevInlet;
				this.m_UpdatedData.Add(data);
			}
		}
	}
}
