/*
 * Fills m_UpdatedData with change records between m_ExistingDocument and m_PreviousDocument, then
 * renders that list as a text report. The "same" methods pair objects of one collection by equal
 * Label and store SAME_ID records that hold both objects. The "added" methods use Except with an
 * equality comparer to keep objects found only in the existing document, and GetDeletedElement
 * does the reverse for entities. GetReport prints added records, then deleted records, then
 * modified records, each ordered by entity type, and WriteReport saves that text to a file.
 * m_UpdatedData must be set and filled before GetReport returns anything but an empty string.
 */
using Autodesk.SOLLETRO.Data;
using System;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.Data.Others;
using Autodesk.SOLLETRO.SSA.Data.Quality;
using Autodesk.SOLLETRO.Utils;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
namespace Autodesk.SOLLETRO.SSA.Data.Compare
{
	public partial class CompareSSADoc : ICompareSSADoc
	{
		#region Private method(s)

		/// <summary>
		/// Inner join on Label, so a cross-section whose label is in only one document gets no
		/// record here. Duplicate labels pair up in every combination: two "X1" in each list give
		/// four records. The handle stored is the one from the existing document.
		/// </summary>
		private void GetSameIrregularXsections()
		{
			var ChangedData = from CurrIrregularXSect in m_ExistingDocument.IrregularXSectList
							  join PrevIrregularXSect in m_PreviousDocument.IrregularXSectList on
							   CurrIrregularXSect.Label equals PrevIrregularXSect.Label
							  select new ChangedData
							  {
								  Status = STATUS_TYPE.SAME_ID,
								  EntityHandle = CurrIrregularXSect.EntityHandle,
								  EntityLabel = CurrIrregularXSect.Label,
								  EntityType = COMPARABLE_ENTITY_TYPE.IRREGULAR_XSECTION,
								  ExistingObject = CurrIrregularXSect,
								  PreviousObject = PrevIrregularXSect
							  };

			// Count() runs the join once, and AddRange runs it again to copy the matched records.
			if (ChangedData.Count() > 0)
			{
				m_UpdatedData.AddRange(ChangedData);
			}
		}

		/// <summary>
		/// Same label join as for cross-sections, applied to RDII hydrographs. The record keeps
		/// both objects so later steps can compare their values.
		/// </summary>
		private void GetSameRDIIHydroGraphs()
		{
			var ChangedData = from CurrRDIIHydrograph in m_ExistingDocument.RDIIHydrographs
							  join PrevRDIIHydrograph in m_PreviousDocument.RDIIHydrographs on
							   CurrRDIIHydrograph.Label equals PrevRDIIHydrograph.Label
							  select new ChangedData
							  {
								  Status = STATUS_TYPE.SAME_ID,
								  EntityHandle = CurrRDIIHydrograph.EntityHandle,
								  EntityLabel = CurrRDIIHydrograph.Label,
								  EntityType = COMPARABLE_ENTITY_TYPE.RDII_HYDROGRAPH,
								  ExistingObject = CurrRDIIHydrograph,
								  PreviousObject = PrevRDIIHydrograph
							  };

			if (ChangedData.Count() > 0)
			{
				m_UpdatedData.AddRange(ChangedData);
			}
		}

		/// <summary>
		/// Same label join, applied to pollutant land types. Each matching label pair becomes one
		/// SAME_ID record.
		/// </summary>
		private void GetSamePollutantLandTypes()
		{
			var ChangedData = from CurrPollutantLandType in m_ExistingDocument.PollutantLandTypes
							  join PrevPollutantLandType in m_PreviousDocument.PollutantLandTypes on
							   CurrPollutantLandType.Label equals PrevPollutantLandType.Label
							  select new ChangedData
							  {
								  Status = STATUS_TYPE.SAME_ID,
								  EntityHandle = CurrPollutantLandType.EntityHandle,
								  EntityLabel = CurrPollutantLandType.Label,
								  EntityType = COMPARABLE_ENTITY_TYPE.POLLUTANT_LAND_TYPE,
								  ExistingObject = CurrPollutantLandType,
								  PreviousObject = PrevPollutantLandType
							  };

			if (ChangedData.Count() > 0)
			{
				m_UpdatedData.AddRange(ChangedData);
			}
		}

		#region Detect Additions and Deletions

		/// <summary>
		/// Except keeps entities from m_ExistingDocEntities that EntityComparer finds no match for
		/// in m_PreviousDocEntities. It also yields only one of any entities in the first list that
		/// the comparer treats as equal. Only ExistingObject is set, so PreviousObject keeps its
		/// default.
		/// </summary>
		private void GetAddedElement()
		{
			EntityComparer entityComparer = new EntityComparer();

			var addedEntities = m_ExistingDocEntities.Except(m_PreviousDocEntities, entityComparer);
			ChangedData addedEntityChange;

			foreach (Entity addedEntity in addedEntities)
			{
				addedEntityChange = new ChangedData();
				addedEntityChange.Status = STATUS_TYPE.ADDED;
				addedEntityChange.EntityHandle = addedEntity.EntityHandle;
				addedEntityChange.EntityLabel = addedEntity.Label;
				// The entity type comes from the object itself rather than from a fixed constant,
				// because this list mixes kinds of entity.
				addedEntityChange.EntityType = ChangedData.GetComparableEntityType(addedEntity);
				addedEntityChange.ExistingObject = addedEntity;
				m_UpdatedData.Add(addedEntityChange);
			}
		}

		/// <summary>
		/// Mirror of GetAddedElement with the lists swapped: entities present only in the previous
		/// document. Only PreviousObject is filled, since no existing object exists.
		/// </summary>
		private void GetDeletedElement()
		{
			EntityComparer entityComparer = new EntityComparer();

			var deletedEntities = m_PreviousDocEntities.Except(m_ExistingDocEntities, entityComparer);
			ChangedData deletedEntityChange;

			foreach (Entity deletedEntity in deletedEntities)
			{
				deletedEntityChange = new ChangedData();
				deletedEntityChange.Status = STATUS_TYPE.DELETED;
				deletedEntityChange.EntityHandle = deletedEntity.EntityHandle;
				deletedEntityChange.EntityLabel = deletedEntity.Label;
				deletedEntityChange.EntityType = ChangedData.GetComparableEntityType(deletedEntity);
				deletedEntityChange.PreviousObject = deletedEntity;
				m_UpdatedData.Add(deletedEntityChange);
			}
		}

		/// <summary>
		/// The curve lists are cast to SOLLETROObject so that ObjectComparer, which compares that
		/// base type, can drive Except. Cast throws InvalidCastException if an element is not a
		/// SOLLETROObject.
		/// </summary>
		private void GetAddedCurves()
		{
			ObjectComparer curveComparer = new ObjectComparer();

			var addedCurves = m_ExistingDocument.Curves.Cast<SOLLETROObject>().Except(m_PreviousDocument.Curves.Cast<SOLLETROObject>(),
																		 curveComparer);
			ChangedData addedCurveChange;

			foreach (SOLLETROObject addedCurve in addedCurves)
			{
				addedCurveChange = new ChangedData();
				addedCurveChange.Status = STATUS_TYPE.ADDED;
				addedCurveChange.EntityHandle = addedCurve.EntityHandle;
				addedCurveChange.EntityLabel = addedCurve.Label;
				addedCurveChange.EntityType = COMPARABLE_ENTITY_TYPE.CURVE;
				// as yields null if the object is not a Curve, and that null is stored.
				addedCurveChange.ExistingObject = addedCurve as Curve;
				m_UpdatedData.Add(addedCurveChange);
			}
		}

		/// <summary>
		/// Same Except pattern for pollutants, with a fixed POLLUTANT type.
		/// </summary>
		private void GetAddedPollutants()
		{
			ObjectComparer pollutantComparer = new ObjectComparer();

			var addedPollutants = m_ExistingDocument.Pollutants.Cast<SOLLETROObject>().Except(m_PreviousDocument.Pollutants.Cast<SOLLETROObject>(),
																		 pollutantComparer);
			ChangedData addedPollutantChange;

			foreach (SOLLETROObject addedPollutant in addedPollutants)
			{
				addedPollutantChange = new ChangedData();
				addedPollutantChange.Status = STATUS_TYPE.ADDED;
				addedPollutantChange.EntityHandle = addedPollutant.EntityHandle;
				addedPollutantChange.EntityLabel = addedPollutant.Label;
				addedPollutantChange.EntityType = COMPARABLE_ENTITY_TYPE.POLLUTANT;
				addedPollutantChange.ExistingObject = addedPollutant as Pollutant;
				m_UpdatedData.Add(addedPollutantChange);
			}
		}

		/// <summary>
		/// Same Except pattern for time series.
		/// </summary>
		private void GetAddedTimeSeries()
		{
			ObjectComparer timeseriesComparer = new ObjectComparer();

			var addedTimeSeries = m_ExistingDocument.TimeSeriesList.Cast<SOLLETROObject>().Except(m_PreviousDocument.TimeSeriesList.Cast<SOLLETROObject>(),
																		 timeseriesComparer);
			ChangedData addedTimeSeriesChange;

			foreach (SOLLETROObject addedTime in addedTimeSeries)
			{
				addedTimeSeriesChange = new ChangedData();
				addedTimeSeriesChange.Status = STATUS_TYPE.ADDED;
				addedTimeSeriesChange.EntityHandle = addedTime.EntityHandle;
				addedTimeSeriesChange.EntityLabel = addedTime.Label;
				addedTimeSeriesChange.EntityType = COMPARABLE_ENTITY_TYPE.TIME_SERIES;
				addedTimeSeriesChange.ExistingObject = addedTime as TimeSeries;
				m_UpdatedData.Add(addedTimeSeriesChange);
			}
		}

		/// <summary>
		/// Same Except pattern for aquifers.
		/// </summary>
		private void GetAddedAquifers()
		{
			ObjectComparer aquiferComparer = new ObjectComparer();

			var addedAquifers = m_ExistingDocument.Aquifers.Cast<SOLLETROObject>().Except(m_PreviousDocument.Aquifers.Cast<SOLLETROObject>(),
																		 aquiferComparer);
			ChangedData addedAquiferChange;

			foreach (SOLLETROObject addedAquifer in addedAquifers)
			{
				addedAquiferChange = new ChangedData();
				addedAquiferChange.Status = STATUS_TYPE.ADDED;
				addedAquiferChange.EntityHandle = addedAquifer.EntityHandle;
				addedAquiferChange.EntityLabel = addedAquifer.Label;
				addedAquiferChange.EntityType = COMPARABLE_ENTITY_TYPE.AQUIFER;
				addedAquiferChange.ExistingObject = addedAquifer as Aquifer;
				m_UpdatedData.Add(addedAquiferChange);
			}
		}


		/// <summary>
		/// Same Except pattern for patterns.
		/// </summary>
		private void GetAddedPatterns()
		{
			ObjectComparer patternComparer = new ObjectComparer();

			var addedPatterns = m_ExistingDocument.Patterns.Cast<SOLLETROObject>().Except(m_PreviousDocument.Patterns.Cast<SOLLETROObject>(),
																		 patternComparer);
			ChangedData addedPatternChange;

			foreach (SOLLETROObject addedPattern in addedPatterns)
			{
				addedPatternChange = new ChangedData();
				addedPatternChange.Status = STATUS_TYPE.ADDED;
				addedPatternChange.EntityHandle = addedPattern.EntityHandle;
				addedPatternChange.EntityLabel = addedPattern.Label;
				addedPatternChange.EntityType = COMPARABLE_ENTITY_TYPE.PATTERN;
				addedPatternChange.ExistingObject = addedPattern as Pattern;
				m_UpdatedData.Add(addedPatternChange);
			}
		}

		/// <summary>
		/// Same Except pattern for rain gages.
		/// </summary>
		private void GetAddedRainGages()
		{
			ObjectComparer raingageComparer = new ObjectComparer();

			var addedRainGages = m_ExistingDocument.RainGages.Cast<SOLLETROObject>().Except(m_PreviousDocument.RainGages.Cast<SOLLETROObject>(),
																		 raingageComparer);
			ChangedData addedRainGageChange;

			foreach (SOLLETROObject addedRainGage in addedRainGages)
			{
				addedRainGageChange = new ChangedData();
				addedRainGageChange.Status = STATUS_TYPE.ADDED;
				addedRainGageChange.EntityHandle = addedRainGage.EntityHandle;
				addedRainGageChange.EntityLabel = addedRainGage.Label;
				addedRainGageChange.EntityType = COMPARABLE_ENTITY_TYPE.RAIN_GAGE;
				addedRainGageChange.ExistingObject = addedRainGage as RainGage;
				m_UpdatedData.Add(addedRainGageChange);
			}
		}

		/// <summary>
		/// Same Except pattern for snow packs.
		/// </summary>
		private void GetAddedSnowPacks()
		{
			ObjectComparer snowpackComparer = new ObjectComparer();

			var addedSnowPacks = m_ExistingDocument.SnowPacks.Cast<SOLLETROObject>().Except(m_PreviousDocument.SnowPacks.Cast<SOLLETROObject>(),
																		 snowpackComparer);
			ChangedData addedSnowPackChange;

			foreach (SOLLETROObject addedSnowPack in addedSnowPacks)
			{
				addedSnowPackChange = new ChangedData();
				addedSnowPackChange.Status = STATUS_TYPE.ADDED;
				addedSnowPackChange.EntityHandle = addedSnowPack.EntityHandle;
				addedSnowPackChange.EntityLabel = addedSnowPack.Label;
				addedSnowPackChange.EntityType = COMPARABLE_ENTITY_TYPE.SNOW_PACK;
				addedSnowPackChange.ExistingObject = addedSnowPack as SnowPack;
				m_UpdatedData.Add(addedSnowPackChange);
			}
		}

		/// <summary>
		/// Same Except pattern for irregular cross-sections. These complement
		/// GetSameIrregularXsections, which records the labels found in both documents.
		/// </summary>
		private void GetAddedIrregularXsections()
		{
			ObjectComparer irregularxsectComparer = new ObjectComparer();

			var addedIrregularXSects = m_ExistingDocument.IrregularXSectList.Cast<SOLLETROObject>().Except(m_PreviousDocument.IrregularXSectList.Cast<SOLLETROObject>(),
																		 irregularxsectComparer);
			ChangedData addedIrregularXSectChange;

			foreach (SOLLETROObject addedIrregularXSect in addedIrregularXSects)
			{
				addedIrregularXSectChange = new ChangedData();
				addedIrregularXSectChange.Status = STATUS_TYPE.ADDED;
				addedIrregularXSectChange.EntityHandle = addedIrregularXSect.EntityHandle;
				addedIrregularXSectChange.EntityLabel = addedIrregularXSect.Label;
				addedIrregularXSectChange.EntityType = COMPARABLE_ENTITY_TYPE.IRREGULAR_XSECTION;
				addedIrregularXSectChange.ExistingObject = addedIrregularXSect as IrregularXSect;
				m_UpdatedData.Add(addedIrregularXSectChange);
			}
		}

		/// <summary>
		/// Same Except pattern for RDII hydrographs, stored as RDIIUnitHydroGraph.
		/// </summary>
		private void GetAddedRDIIHydroGraphs()
		{
			ObjectComparer rdiihydroGraphComparer = new ObjectComparer();

			var addedRDIIHydroGraphs = m_ExistingDocument.RDIIHydrographs.Cast<SOLLETROObject>().Except(m_PreviousDocument.RDIIHydrographs.Cast<SOLLETROObject>(),
																		 rdiihydroGraphComparer);
			ChangedData addedRDIIHydroGraphChange;

			foreach (SOLLETROObject addedRDIIHydroGraph in addedRDIIHydroGraphs)
			{
				addedRDIIHydroGraphChange = new ChangedData();
				addedRDIIHydroGraphChange.Status = STATUS_TYPE.ADDED;
				addedRDIIHydroGraphChange.EntityHandle = addedRDIIHydroGraph.EntityHandle;
				addedRDIIHydroGraphChange.EntityLabel = addedRDIIHydroGraph.Label;
				addedRDIIHydroGraphChange.EntityType = COMPARABLE_ENTITY_TYPE.RDII_HYDROGRAPH;
				addedRDIIHydroGraphChange.ExistingObject = addedRDIIHydroGraph as RDIIUnitHydroGraph;
				m_UpdatedData.Add(addedRDIIHydroGraphChange);
			}
		}

		/// <summary>
		/// Same Except pattern for pollutant land types.
		/// </summary>
		private void GetAddedPollutantLandTypes()
		{
			ObjectComparer pollutantLandTypeComparer = new ObjectComparer();

			var addedPollutantLandTypes = m_ExistingDocument.PollutantLandTypes.Cast<SOLLETROObject>().Except(m_PreviousDocument.PollutantLandTypes.Cast<SOLLETROObject>(),
																		 pollutantLandTypeComparer);
			ChangedData addedPollutantLandTypeChange;

			foreach (SOLLETROObject addedPollutantLandType in addedPollutantLandTypes)
			{
				addedPollutantLandTypeChange = new ChangedData();
				addedPollutantLandTypeChange.Status = STATUS_TYPE.ADDED;
				addedPollutantLandTypeChange.EntityHandle = addedPollutantLandType.EntityHandle;
				addedPollutantLandTypeChange.EntityLabel = addedPollutantLandType.Label;
				addedPollutantLandTypeChange.EntityType = COMPARABLE_ENTITY_TYPE.POLLUTANT_LAND_TYPE;
				addedPollutantLandTypeChange.ExistingObject = addedPollutantLandType as PollutantLandType;
				m_UpdatedData.Add(addedPollutantLandTypeChange);
			}
		}

		#endregion

		#region Upstream Roadway Link Helpers

		/// <summary>
		/// Resolves each handle in its own document and compares the links by label, not by handle.
		/// Two different handles whose links are both labeled "L1" give true. Neither handle
		/// resolving also gives true, while a link found in only one document gives false.
		/// </summary>
		private bool IsByPassLinkEquals(long ExistingDocLinkHandle, long PrevDocLinkHandle)
		{
			Link ExistingDocLink = m_ExistingDocument.GetLink(LINK_SEARCH_ON.ON_ENTITY_HANDLE, ExistingDocLinkHandle);
			Link PrevDocLink = m_PreviousDocument.GetLink(LINK_SEARCH_ON.ON_ENTITY_HANDLE, PrevDocLinkHandle);

			if (ExistingDocLink != null && PrevDocLink != null)
			{
				if (PrevDocLink.Label == ExistingDocLink.Label)
				{
					// ByPass Links Are Same
					return true;
				}

				// ByPass Links Are Different
				return false;
			}

			// Reached only when at least one lookup returned null.
			if (ExistingDocLink == null && PrevDocLink == null)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		#endregion

		#endregion Private method(s)

		#region ICompareSSADoc Members

		/// <summary>
		/// The second argument, false, makes StreamWriter create the file or truncate it rather
		/// than append. The text is written with Encoding.Default.
		/// </summary>
		public void WriteReport(string OutputFilePath)
		{
			StreamWriter writer = new StreamWriter(OutputFilePath, false, System.Text.Encoding.Default);
			writer.Write(GetReport());
			writer.Close();
		}

		/// <summary>
		/// Three outcomes. A null m_UpdatedData gives "". An empty list gives "Projects are same".
		/// Otherwise the report has up to three sections. A list holding only SAME_ID records gives
		/// "", because none of the three sections matches that status.
		/// </summary>
		public string GetReport()
		{
			StringBuilder report = new StringBuilder();

			if (null == m_UpdatedData)
				return report.ToString();
			if (m_UpdatedData.Count > 0)
			{
				// Sections are written in a fixed order: added, deleted, then modified. Each
				// helper returns "" when it has no records of its status.
				report.Append(ReportAddedElement());
				report.Append(ReportDeletedElement());
				report.Append(ReportElementModifications());
			}
			else
			{
				report.Append("Projects are same");
			}

			return report.ToString();

		}
		/// <summary>
		/// OrderBy on the enum sorts by its numeric value. Because OrderBy is stable, records of
		/// the same type keep their order from m_UpdatedData.
		/// </summary>
		private string ReportAddedElement()
		{
			StringBuilder report = new StringBuilder();
			var addedElements = m_UpdatedData.Where(Element => Element.Status == STATUS_TYPE.ADDED).OrderBy(Element => Element.EntityType);
			if (addedElements.Count() > 0)
			{
				report.Append("[ADDED ELEMENTS]");
				foreach (ChangedData element in addedElements)
				{
					// The -20 alignment left-justifies each value in a 20-character column and
					// pads with spaces. Longer values are not cut, so they push the rest of the
					// line right.
					report.AppendFormat("\n{0,-20} {1,-20} added", element.EntityType.ToString().ToTitleCase(),
								element.EntityLabel);
				}
				// The trailing blank line separates this section from the next one.
				report.Append("\n\n");
			}

			return report.ToString();
		}

		/// <summary>
		/// Same layout as the added section, filtered on DELETED and ending each line with
		/// "deleted".
		/// </summary>
		private string ReportDeletedElement()
		{
			StringBuilder report = new StringBuilder();
			var deletedElements = m_UpdatedData.Where(Element => Element.Status == STATUS_TYPE.DELETED).OrderBy(Element => Element.EntityType);
			if (deletedElements.Count() > 0)
			{
				report.Append("[DELETED ELEMENTS]");
				foreach (ChangedData element in deletedElements)
				{
					report.AppendFormat("\n{0,-20} {1,-20} deleted", element.EntityType.ToString().ToTitleCase(),
								element.EntityLabel);
				}
				report.Append("\n\n");
			}

			return report.ToString();
		}

		/// <summary>
		/// Builds one table per entity type from the MODIFIED records, sorted by type, then label,
		/// then attribute. Sorting by type first lets a single pass start a new table whenever the
		/// type changes.
		/// </summary>
		private string ReportElementModifications()
		{
			// A new header is written whenever the record's type, cast to short, differs from this
			// value. Starting at -1 makes the first record differ from it.
			short CurrentEntityType = -1;
			string _propertyName = string.Empty;
			string _underLineStr = "-";

			StringBuilder report = new StringBuilder();
			var modificationList = m_UpdatedData
											.Where(CurrEle => CurrEle.Status == STATUS_TYPE.MODIFIED)
											.OrderBy(CurrEle => CurrEle.EntityType)
											.ThenBy(CurrEle => CurrEle.EntityLabel)
											.ThenBy(CurrEle => CurrEle.AttributeType);

			if (modificationList.Count() > 0)
			{
				foreach (ChangedData currEle in modificationList)
				{
					if ((short)currEle.EntityType != CurrentEntityType)
					{
						CurrentEntityType = (short)currEle.EntityType;
						// The header is the enum name with underscores replaced by spaces, for
						// example CONVEYANCE_LINK becomes "[CONVEYANCE LINK]".
						report.Append("\n\n" + "[" + currEle.EntityType.ToString().Replace("_", " ") + "]");
						report.AppendFormat("\n{0,-20}, {1,-25}, {2,-30}, {3,-30}", "ID", "Property", "Old Value", "New Value");
						// PadLeft on the one-character "-" to width 85 gives a rule of 85 dashes.
						report.Append("\n" + _underLineStr.PadLeft(85, '-'));
					}

					// AttributeType is an integer whose meaning depends on the entity type, so it
					// is cast to that type's attribute enum to get a readable name. SUBBASIN gets
					// an empty name. A type not listed here leaves _propertyName as the previous
					// record set it.
					switch (currEle.EntityType)
					{
						case COMPARABLE_ENTITY_TYPE.CONVEYANCE_LINK:
							// Casting an integer that matches no enum member still works, and
							// ToString then returns the number as text.
							_propertyName = ((LINKS_ATTRIBUTES)currEle.AttributeType).ToString().ToTitleCase();
							break;
						case COMPARABLE_ENTITY_TYPE.FLOWDIVERSION:
							_propertyName = ((FLOW_DIVERSION_ATTRIBUTES)currEle.AttributeType).ToString().ToTitleCase();
							break;
						case COMPARABLE_ENTITY_TYPE.INLET:
							_propertyName = ((INLET_ATTRIBUTES)currEle.AttributeType).ToString().ToTitleCase();
							break;
						case COMPARABLE_ENTITY_TYPE.JUNCTION:
							_propertyName = ((JUNCTION_ATTRIBUTES)currEle.AttributeType).ToString().ToTitleCase();
							break;
						case COMPARABLE_ENTITY_TYPE.ORIFICE:
							_propertyName = ((ORIFICE_ATTRIBUTES)currEle.AttributeType).ToString().ToTitleCase();
							break;
						case COMPARABLE_ENTITY_TYPE.OUTFALL:
							_propertyName = ((OUTFALL_ATTRIBUTES)currEle.AttributeType).ToString().ToTitleCase();
							break;
						case COMPARABLE_ENTITY_TYPE.OUTLET:
							_propertyName = ((OUTLET_ATTRIBUTES)currEle.AttributeType).ToString().ToTitleCase();
							break;
						case COMPARABLE_ENTITY_TYPE.PUMP:
							_propertyName = ((PUMP_ATTRIBUTES)currEle.AttributeType).ToString().ToTitleCase();
							break;
						case COMPARABLE_ENTITY_TYPE.STORAGE:
							_propertyName = ((STORAGE_ATTRIBUTES)currEle.AttributeType).ToString().ToTitleCase();
							break;
						case COMPARABLE_ENTITY_TYPE.SUBBASIN:
							_propertyName = string.Empty;
							break;
						case COMPARABLE_ENTITY_TYPE.WEIR:
							_propertyName = ((WEIR_ATTRIBUTES)currEle.AttributeType).ToString().ToTitleCase();
							break;
					}

					// Each row repeats the header's column widths with ", " separators.
					// Underscores left in the property name become spaces. A null old or new value
					// prints as an empty field.
					report.AppendFormat("\n{0,-20}, {1,-25}, {2,-30}, {3,-30}",
									currEle.EntityLabel,
									_propertyName.Replace('_', ' ').ToTitleCase(),
									currEle.InitialValue,
									currEle.FinalValue);
				}
				// The closing blank lines end the last table.
				report.Append("\n\n");
			}

			return report.ToString();
		}

		#endregion
	}
}
