/*
 * Finds outlets whose endpoints, description or invert elevation differ between the current and
 * previous document, and adds one MODIFIED record per differing attribute to m_UpdatedData.
 * Outlets are paired by Label through an inner join, so outlets present in only one list yield no
 * records here. Four separate passes run in a fixed order, so the added records are grouped by
 * attribute rather than by outlet, and one outlet can contribute up to four records.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.ControlNodes;

namespace Autodesk.SOLLETRO.SSA.Data.Compare
{
	/// <summary>
	/// Holds two SSA docs and can provide different comparions
	/// </summary>
	public partial class CompareSSADoc : ICompareSSADoc
	{
		/// <summary>
		/// The first parameter is the current document's outlets, which supply FinalValue and
		/// ExistingObject; the second is the previous document's outlets, which supply InitialValue
		/// and PreviousObject.
		/// </summary>
		private void CheckOutletForModification(IEnumerable<Outlet> ExistingDocListOutlet,
			IEnumerable<Outlet> PreviousDocListOutlet)
		{
			// Each pass re-enumerates both sequences. A label repeated in either list joins with
			// every match, so two current and two previous outlets labelled "O1" give four pairs
			// and up to four records for that attribute.
			var OutletsFromNodeModified = from Outlet CurrOutlet in ExistingDocListOutlet
				join Outlet PrevOutlet in PreviousDocListOutlet on CurrOutlet.Label equals PrevOutlet.Label
				where (CurrOutlet.FromNode.Label != PrevOutlet.FromNode.Label ||
				       CurrOutlet.FromNode.NodeType != PrevOutlet.FromNode.NodeType)
				select new { CurrOutlet, PrevOutlet };
			// A connection counts as changed if either the node label or the node type differs.
			// For example, "J1" of one type becoming "J1" of another type is recorded with "J1" as
			// both InitialValue and FinalValue.
			foreach (var OutData in OutletsFromNodeModified)
			{
				// The handle and label come from the current outlet, so the record identifies the
				// entity as it exists now.
				ChangedData chdata = new ChangedData();
				chdata.Status = STATUS_TYPE.MODIFIED;
				chdata.EntityHandle = OutData.CurrOutlet.EntityHandle;
				chdata.EntityLabel = OutData.CurrOutlet.Label;
				chdata.EntityType = COMPARABLE_ENTITY_TYPE.OUTLET;
				chdata.AttributeType = (int)OUTLET_ATTRIBUTES.FROM_NODE;
				chdata.FinalValue = OutData.CurrOutlet.FromNode.Label;
				chdata.InitialValue = OutData.PrevOutlet.FromNode.Label;
				chdata.ExistingObject = OutData.CurrOutlet;
				chdata.PreviousObject = OutData.PrevOutlet;
				this.m_UpdatedData.Add(chdata);
			}

			// Same test as the from-node pass, applied to the downstream node.
			var OutletsToNodeModified = from Outlet CurrOutlet in ExistingDocListOutlet
				join Outlet PrevOutlet in PreviousDocListOutlet on CurrOutlet.Label equals PrevOutlet.Label
				where (CurrOutlet.ToNode.Label != PrevOutlet.ToNode.Label ||
				       CurrOutlet.ToNode.NodeType != PrevOutlet.ToNode.NodeType)
				select new { CurrOutlet, PrevOutlet };
			foreach (var OutData in OutletsToNodeModified)
			{
				ChangedData chdata = new ChangedData();
				chdata.Status = STATUS_TYPE.MODIFIED;
				chdata.EntityHandle = OutData.CurrOutlet.EntityHandle;
				chdata.EntityLabel = OutData.CurrOutlet.Label;
				chdata.EntityType = COMPARABLE_ENTITY_TYPE.OUTLET;
				chdata.AttributeType = (int)OUTLET_ATTRIBUTES.TO_NODE;
				chdata.FinalValue = OutData.CurrOutlet.ToNode.Label;
				chdata.InitialValue = OutData.PrevOutlet.ToNode.Label;
				chdata.ExistingObject = OutData.CurrOutlet;
				chdata.PreviousObject = OutData.PrevOutlet;
				this.m_UpdatedData.Add(chdata);
			}

			var OutletsCommentModified = from Outlet CurrOutlet in ExistingDocListOutlet
				join Outlet PrevOutlet in PreviousDocListOutlet on CurrOutlet.Label equals PrevOutlet.Label
				where CurrOutlet.Description != PrevOutlet.Description
				select new { CurrOutlet, PrevOutlet };
			foreach (var OutData in OutletsCommentModified)
			{
				ChangedData chdata = new ChangedData();
				chdata.Status = STATUS_TYPE.MODIFIED;
				chdata.EntityHandle = OutData.CurrOutlet.EntityHandle;
				chdata.EntityLabel = OutData.CurrOutlet.Label;
				chdata.EntityType = COMPARABLE_ENTITY_TYPE.OUTLET;
				chdata.AttributeType = (int)OUTLET_ATTRIBUTES.DESCRIPTION;
				chdata.FinalValue = OutData.CurrOutlet.Description;
				chdata.InitialValue = OutData.PrevOutlet.Description;
				chdata.ExistingObject = OutData.CurrOutlet;
				chdata.PreviousObject = OutData.PrevOutlet;
				this.m_UpdatedData.Add(chdata);
			}

			// Pairs whose invert elevations differ under the type's != operator are recorded.
			var OutletsInvertElevationModified = from Outlet CurrOutlet in
					ExistingDocListOutlet
				join Outlet PrevOutlet in PreviousDocListOutlet on CurrOutlet.Label equals PrevOutlet.Label
				where CurrOutlet.InvertElevation != PrevOutlet.InvertElevation
				select new { CurrOutlet, PrevOutlet };
			foreach (var OutData in OutletsInvertElevationModified)
			{
				ChangedData chdata = new ChangedData();
				chdata.Status = STATUS_TYPE.MODIFIED;
				chdata.EntityHandle = OutData.CurrOutlet.EntityHandle;
				chdata.EntityLabel = OutData.CurrOutlet.Label;
				chdata.EntityType = COMPARABLE_ENTITY_TYPE.OUTLET;
				chdata.AttributeType = (int)OUTLET_ATTRIBUTES.INVERT_ELEVATION;
				// Both elevations are stored as their ToString text, not as numbers.
				chdata.FinalValue = OutData.CurrOutlet.InvertElevation.ToString();
				chdata.InitialValue = OutData.PrevOutlet.InvertElevation.ToString();
				chdata.ExistingObject = OutData.CurrOutlet;
				chdata.PreviousObject = OutData.PrevOutlet;
				this.m_UpdatedData.Add(chdata);
			}
		}
	}
}
