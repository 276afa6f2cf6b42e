/*
 * Reads the inlet, inlet-curve and additional-option sections of an AINP input file into an
 * SSADocument. Each importer walks one list of SECTION_PARAMETERS from the shared m_AINPData
 * table, which is keyed by AINP_SECTIONS. It splits each Line on spaces and uses the first token
 * as a label to find the target node, curve or option tag. ImportInlet creates each inlet's
 * manufacturer-specific InletSpecification, which the grate, curb and structure importers later
 * cast and fill. The small Get* helpers map file keywords to enum values and fall back to a
 * default for unrecognised text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.Utils;
using Autodesk.SOLLETRO.SSA.Data.Others;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Links;
using System.Linq;
using Autodesk.SOLLETRO.SSA.IO.AINP;

namespace Autodesk.SOLLETRO.SSA.IO
{
	/// <summary> Provides a interface for reading the native SWMM input file, AINP.
	/// </summary> 
	public partial class AINPAccess
	{
		#region Import Inlet related data from AINP file

		/// <summary>Import the inlet curve data descriot in section $INLET_CURVE_DATA</summary>
		/// <param name="Document">Is the instance of [SSADocument]</param>
		/// <remarks>This section can be used to import both depth curve/flow curve for inlet's not only for FHWA_HEC_22_GENERIC!!</remarks>
		private void ImportInletCurveData(SSADocument Document)
		{
			// Tokens are split on single spaces only; RemoveEmptyEntries collapses runs of spaces,
			// but a tab stays inside its token. Every importer below splits its lines the same
			// way.
			string[] ArrayStrLine = new string[1] { " " };
			string[] strs = null;
			// obCurve lives across loop iterations: it is the curve that later three-token lines
			// append their points to.
			Curve obCurve = new Curve();

			foreach (SECTION_PARAMETERS objEnd in (List<SECTION_PARAMETERS>)m_AINPData[AINP_SECTIONS.INL_CURVES])
			{
				strs = objEnd.Line.Split(ArrayStrLine, StringSplitOptions.RemoveEmptyEntries);
				// A four-token line starts a new curve from label, kind, X and Y. For example, "C1
				// DEPTHCURVE 0.5 1.2" creates curve C1 of type INLET_DEPTH with the single point
				// (0.5, 1.2).
				if (strs.Count() == 4)
				{
					obCurve = new Curve();
					obCurve.EntityHandle = Document.GetNextHandle();
					obCurve.Label = strs[0].Trim();

					// The kind is matched after trimming and uppercasing, so "flowcurve" also
					// matches; any other value leaves CurveType as the new Curve set it.
					if (strs[1].Trim().ToUpper() == "DEPTHCURVE")
					{
						obCurve.CurveType = CURVE_TYPE.INLET_DEPTH;
					}
					else if (strs[1].Trim().ToUpper() == "FLOWCURVE")
					{
						obCurve.CurveType = CURVE_TYPE.INLET_FLOW;

					}
					Point3d obpoint = new Point3d();
					obpoint.XCoor = strs[2].Trim().ToDoubleDef(0);
					obpoint.YCoor = strs[3].Trim().ToDoubleDef(0);
					obCurve.CurveData = new VertexIterator();
					obCurve.CurveData.Add(obpoint);
					// The curve joins the document as soon as it has its first point; following
					// point lines edit the same object in place.
					Document.Curves.Add(obCurve);
				}
				else if (strs.Count() == 3)
				{
					// A three-token line adds one point, and its first token is not read. The
					// point goes to the most recently started curve whatever label it carries, so
					// "C1 1.0 2.4" after the line above gives C1 a second point (1.0, 2.4).
					Point3d obpoint = new Point3d();
					obpoint.XCoor = strs[1].Trim().ToDoubleDef(0);
					obpoint.YCoor = strs[2].Trim().ToDoubleDef(0);
					obCurve.CurveData.Add(obpoint);
				}
			}
		}

		/// <summary>Import the Median Inlet related data from AINP file</summary>
		/// <param name="Document">Is the handle to the SSADocument</param>
		/// <remarks>MedianInlet data (AINP tag [MEDIANINLET] ) found on AINP file only valid for [FHWA_HEC_22_GENERIC] Inlet Type</remarks>
		private void ImportMedianInletData(SSADocument Document)
		{
			string[] ArrayStrLine = new string[] { " " };
			string[] strs = null;
			Inlet objInlet = null;
			INLET_MEDIAN_DITCH_PROPERTIES obdith;
			foreach (SECTION_PARAMETERS objEnd in ((List<SECTION_PARAMETERS>)m_AINPData[AINP_SECTIONS.MEDIANINLET]))
			{
				strs = objEnd.Line.Split(ArrayStrLine, StringSplitOptions.RemoveEmptyEntries);

				// Lines whose label names no node are skipped, and the NodeType check limits the
				// update to inlet nodes.
				objInlet = (Inlet)Document.GetNode(NODE_SEARCH_ON.ON_LABEL, strs[0].Trim());
				if (objInlet != null && objInlet.NodeType == NODE_TYPE.INLET)
				{
					// Token 1 is not read; tokens 2 to 6 are slope, bottom width, left and right
					// side slope and Manning roughness. The local is edited and then assigned back
					// through the property, so the change reaches the inlet even if the getter
					// returns a copy.
					obdith = objInlet.MedianDitchProps;
					obdith.ChannelSlope = strs[2].Trim().ToDoubleDef(0);
					obdith.ChannelBottomWidth = strs[3].Trim().ToDoubleDef(0);
					obdith.LeftSideSlope = strs[4].Trim().ToDoubleDef(0);
					obdith.RightSideSlope = strs[5].Trim().ToDoubleDef(0);
					obdith.ManningRoughness = strs[6].Trim().ToDoubleDef(0);
					objInlet.MedianDitchProps = obdith;
				}
			}
		}

		/// <summary>Import the Roadway related data from AINP file</summary>
		/// <param name="Document">Is the handle to the SSADocument</param>
		/// <remarks>RoadwayData data (AINP tag [GUTTER] ) found on AINP file only valid for [FHWA_HEC_22_GENERIC] Inlet Type</remarks>
		private void ImportRoadwayGutterData(SSADocument Document)
		{
			string[] ArrayStrLine = new string[] { " " };
			string[] strs = null;
			Inlet objInlet = null;
			INLET_RODAWAY_GUTTER_PROPERTIES obGutter;

			foreach (SECTION_PARAMETERS objEnd in ((List<SECTION_PARAMETERS>)m_AINPData[AINP_SECTIONS.GUTTER]))
			{
				strs = objEnd.Line.Split(ArrayStrLine, StringSplitOptions.RemoveEmptyEntries);

				objInlet = (Inlet)Document.GetNode(NODE_SEARCH_ON.ON_LABEL, strs[0].Trim());
				if (objInlet != null && objInlet.NodeType == NODE_TYPE.INLET)
				{
					// Tokens 1 to 6 map in order to roadway slope, roadway cross slope, roughness,
					// gutter cross slope, gutter width and gutter depression. The write-back
					// follows the same pattern as the median ditch import.
					obGutter = objInlet.RoadwayGutterProps;
					obGutter.RoadwaySlope = strs[1].Trim().ToDoubleDef(0);
					obGutter.RodwayCrossSlope = strs[2].Trim().ToDoubleDef(0);
					obGutter.ManningRoughness = strs[3].Trim().ToDoubleDef(0);
					obGutter.GutterCrossSlope = strs[4].Trim().ToDoubleDef(0);
					obGutter.GutterWidth = strs[5].Trim().ToDoubleDef(0);
					obGutter.GutterDepression = strs[6].Trim().ToDoubleDef(0);
					objInlet.RoadwayGutterProps = obGutter;
				}
			}
		}

		/// <summary>Import the Grate and Curb data from AINP file</summary>
		/// <param name="Document">Is the handle to the SSADocument</param>
		private void ImportGrateAndCurbData(SSADocument Document)
		{
			string[] ArrayStrLine = new string[] { " " };
			string[] strs = null;

			Inlet objInlet = null;
			GRATEPROPERTIES obGrate;
			CURB_SLOTTED_DRAIN_PROERTIES obCurb;
			INLET_PHYSICAL_PROPERTIES obPhysical;
			CaltransInlet objCurrCaltransIn;
			FHWAGenericInlet objCurrFHWAIn;
			NeenahInlet objCurrNeenahIn;
			FDOTInlet objCurrFDOTIn;

			// This method reads Manufacturer and casts InletSpecification, so ImportInlet must
			// already have run for these inlets.
			foreach (SECTION_PARAMETERS objEnd in ((List<SECTION_PARAMETERS>)m_AINPData[AINP_SECTIONS.GRATE]))
			{
				strs = objEnd.Line.Split(ArrayStrLine, StringSplitOptions.RemoveEmptyEntries);

				objInlet = (Inlet)Document.GetNode(NODE_SEARCH_ON.ON_LABEL, strs[0].Trim());
				if (objInlet != null && objInlet.NodeType == NODE_TYPE.INLET)
				{
					// New grate and curb objects are built for every line, so they replace any
					// earlier values on the specification rather than merging with them.
					obGrate = new GRATEPROPERTIES();
					obGrate.GrateType = GetGrateType(strs[1]);
					obGrate.GrateLength = strs[2].Trim().ToDoubleDef(0);
					obGrate.GrateWidthDia = strs[3].Trim().ToDoubleDef(0);

					obCurb = new CURB_SLOTTED_DRAIN_PROERTIES();
					// Convert.ToInt32 needs integer text here. A value such as "50.5" throws
					// FormatException, and the exception ends the whole import.
					obCurb.CloggingFactor = Convert.ToInt32(strs[5].Trim());
					obCurb.OpeningLength = strs[6].Trim().ToDoubleDef(0);
                    obCurb.OpeningHeight = strs[7].Trim().ToDoubleDef(0);
					// The flag token is read as an integer first, so any nonzero value gives true
					// and "0" gives false.
					obCurb.IsCloggingFactor = Convert.ToBoolean(Convert.ToInt16(strs[8].Trim()));

					// Only these four manufacturer kinds keep the parsed grate and curb values.
					// For any other kind they are dropped, while the grate clogging factor below
					// is still stored. The target property names differ per specification class.
					switch (objInlet.Manufacturer)
					{
						case INLET_MANUFACTURE.CALTRANS:
							objCurrCaltransIn = objInlet.InletSpecification as CaltransInlet;
							objCurrCaltransIn.GrateProps = obGrate;
							objCurrCaltransIn.CurbProps = obCurb;
							break;
						case INLET_MANUFACTURE.FHWA_HEC_22:
							objCurrFHWAIn = objInlet.InletSpecification as FHWAGenericInlet;
							objCurrFHWAIn.GrateProps = obGrate;
							objCurrFHWAIn.CurbProps = obCurb;
							break;
						case INLET_MANUFACTURE.NEENAH_FOUNDARY:
							objCurrNeenahIn = objInlet.InletSpecification as NeenahInlet;
							objCurrNeenahIn.GrateProps = obGrate;
							objCurrNeenahIn.CurbSlottedProps = obCurb;
							break;
						case INLET_MANUFACTURE.FDOT:
							objCurrFDOTIn = objInlet.InletSpecification as FDOTInlet;
							// In this branch the grate is stored on the inlet itself, and only its
							// length and width are copied into the specification.
							objInlet.GrateProp = obGrate;
							objCurrFDOTIn.GrateLength = obGrate.GrateLength;
							objCurrFDOTIn.GrateWidth = obGrate.GrateWidthDia;
							objCurrFDOTIn.CurbProps = obCurb;
							break;
					}

					obPhysical = objInlet.PhysicalProps; //Note: do the reassignment later, otherwise some values will be deleted
					// Token 4 is the grate clogging factor and goes to the physical properties. It
					// is separate from the curb clogging factor in token 5.
					obPhysical.GrateCloggingFactor = strs[4].Trim().ToDoubleDef(0);
					objInlet.PhysicalProps = obPhysical;
				}
			}
		}

		/// <summary>Gets the Grate type based on the inpiut String GrateType</summary>
		/// <param name="StrGrateType">StrGrateType is the String value</param>
		/// <returns>GRATE_TYPE based on the tag on AINP file under Grate's tag</returns>
		private GRATE_TYPE GetGrateType(String StrGrateType)
		{
			// Known keywords are compared after trimming and uppercasing. For example, "pbar_p7_8"
			// returns PARALLEL_BAR_P_1_7_BY_8.
			switch (StrGrateType.Trim().ToUpper())
			{
				case "CURVED_VANE":
					return GRATE_TYPE.CURVED_VANE;
				case "PBAR_P1_8":
					return GRATE_TYPE.PARALLEL_BAR_P_1_1_BY_8;
				case "PBAR_P7_8":
					return GRATE_TYPE.PARALLEL_BAR_P_1_7_BY_8;
				case "PBAR_P8_4":
					return GRATE_TYPE.PARALLEL_BAR_P_1_7_BY_8_4;
				case "RECTICULINE":
					return GRATE_TYPE.RECTICULINE;
				case "TITLE_BAR45":
					return GRATE_TYPE.TILE_BAR_45_DEG;
				case "TITLE_BAR30":
					return GRATE_TYPE.TILT_BAR_30_DEG;
				default:
					// Other text is tried as an enum member name with Enum.TryParse, which is
					// case-sensitive here and also accepts numeric text. If that fails too, the
					// result is CURVED_VANE.
					return Enum.TryParse(StrGrateType.Trim(), out GRATE_TYPE GrateType) ? GrateType : GRATE_TYPE.CURVED_VANE;

			}
		}

		/// <summary>Import the Caltrans data from AINP file</summary>
		/// <param name="Document">Is the handle to the SSADocument</param>
		private void ImportCaltransData(SSADocument Document)
		{
			string[] ArrayStrLine = new string[] { " " };
			string[] strs = null;
			Inlet objInlet = null;
			CaltransInlet objCurCaltrans;

			foreach (SECTION_PARAMETERS objEnd in ((List<SECTION_PARAMETERS>)m_AINPData[AINP_SECTIONS.CALTRANS]))
			{
				strs = objEnd.Line.Split(ArrayStrLine, StringSplitOptions.RemoveEmptyEntries);

				if (strs != null)
				{
					// Only four-token lines are used: label, part ID, structure length and
					// structure width. Lines with any other count are ignored.
					if (strs.Length == 4)
					{
						objInlet = (Inlet)Document.GetNode(NODE_SEARCH_ON.ON_LABEL, strs[0].Trim());
						if (objInlet != null && objInlet.NodeType == NODE_TYPE.INLET)
						{
							// Both checks are needed before the cast, so the line is skipped
							// unless the inlet's manufacturer, set by ImportInlet, matches this
							// section.
							if (objInlet.Manufacturer == INLET_MANUFACTURE.CALTRANS)
							{
								objCurCaltrans = objInlet.InletSpecification as CaltransInlet;

								// A "*" part ID keeps the existing ManufacturePartID, but length
								// and width are still overwritten.
								if (strs[1].Trim() != "*")
									objCurCaltrans.ManufacturePartID = strs[1].Trim().ToIntDef(0);

								objCurCaltrans.StructureLength = strs[2].Trim().ToDoubleDef(0);
								objCurCaltrans.StructureWidth = strs[3].Trim().ToDoubleDef(0);
							}
						}
					}
				}
			}
		}

		/// <summary>Import the Inlet based on the data from AINP file</summary>
		/// <param name="Document">Is the handle to the SSADocument</param>
		private void ImportInlet(SSADocument Document)
		{
			string[] ArrayStrLine = new string[] { " " };
			string[] strs = null;

			try
			{
				Inlet inCurInlet;

				foreach (SECTION_PARAMETERS objEnd in ((List<SECTION_PARAMETERS>)m_AINPData[AINP_SECTIONS.INLET]))
				{
					strs = objEnd.Line.Split(ArrayStrLine, StringSplitOptions.RemoveEmptyEntries);

					// Token layout: 0 label, 1 manufacturer, 2 part number, 3 inlet count, 4 type,
					// 5 location, 6 combination type, 7 curb/grate type, and 9 K factor for one
					// manufacturer; token 8 is not read.
					inCurInlet = (Inlet)Document.GetNode(NODE_SEARCH_ON.ON_LABEL, strs[0].Trim());
					if (inCurInlet != null && inCurInlet.NodeType == NODE_TYPE.INLET)
					{
						inCurInlet.Description = objEnd.Description.Trim();
						// This call assigns a new InletSpecification for most manufacturer kinds,
						// replacing anything set on the old one. That is why this section must be
						// read before the grate, curb and structure sections that fill the
						// specification.
						inCurInlet.Manufacturer = GetInletManufactureType(strs[1], inCurInlet); //1
						// For these two kinds, underscores in the part number become spaces, so
						// "G_2" becomes "G 2"; other kinds keep their underscores. Both branches
						// then replace the m_DoubleQuote marker with a literal quote character.
						if (inCurInlet.Manufacturer == INLET_MANUFACTURE.FDOT || inCurInlet.Manufacturer == INLET_MANUFACTURE.CALTRANS)
						{
							//2
							inCurInlet.PartNumber = strs[2].Trim().Replace("_", " ");
							if (inCurInlet.PartNumber.Length > 0)
							{
								inCurInlet.PartNumber = inCurInlet.PartNumber.Replace(m_DoubleQuote, "\"");
							}
						}
						else
						{
							inCurInlet.PartNumber = strs[2].Trim().Replace(m_DoubleQuote, "\"");
						}
						// "-" marks an absent part number. It is checked after the replacements,
						// and a lone "-" passes through them unchanged.
						if (inCurInlet.PartNumber == "-")
							inCurInlet.PartNumber = string.Empty;

						// Convert.ToInt32 requires integer text, and a parse failure leaves the
						// method through the rethrow below.
						inCurInlet.NumberOfInlets = Convert.ToInt32(strs[3].Trim()); //3
						inCurInlet.Type = GetInletType(strs[4]);  //4
						inCurInlet.Location = GetInletLocation(strs[5]);  //5
						inCurInlet.CombinationType = GetCombinationType(strs[6]); //6
						inCurInlet.CurbOpeningAndGrateType = GetCrubOpeningGrateType(strs[7]);  //7

						// The cast relies on the specification created by GetInletManufactureType
						// above, and the K factor is parsed as a 64-bit integer.
						if (inCurInlet.Manufacturer == INLET_MANUFACTURE.NEENAH_FOUNDARY)
						{
							(inCurInlet.InletSpecification as NeenahInlet).KFactor = Convert.ToInt64(strs[9].Trim());
						}
					}
				}

			}
			catch
			{
				throw;
			}
		}

		/// <summary>Gets the Curb Opening and Grate Type for the inlet based on the AINP data</summary>
		/// <param name="StrCurbOpeningGrateType">STR lInput</param>
		/// <returns>[INLET_CURB_OPENING_AND_GRATE_TYPE] choosen type based of the values on AINP data</returns>
		private INLET_CURB_OPENING_AND_GRATE_TYPE GetCrubOpeningGrateType(string StrCurbOpeningGrateType)
		{
			// Unrecognised text falls back to EQUAL_LENGTH, the same result as
			// "EQUI_LENGTH_INLET".
			switch (StrCurbOpeningGrateType.Trim().ToUpper())
			{
				case "EQUI_LENGTH_INLET":
					return INLET_CURB_OPENING_AND_GRATE_TYPE.EQUAL_LENGTH;
				case "SWEEPER_INLET":
					return INLET_CURB_OPENING_AND_GRATE_TYPE.SWEEPER;
				default:
					return INLET_CURB_OPENING_AND_GRATE_TYPE.EQUAL_LENGTH;
			}
		}

		/// <summary>Gets the Inlet's combination type based on the AINP data</summary>
		/// <param name="StrCombinatinalType">StrCombinatinalType</param>
		/// <returns>INLET_COMBINATION_TYPE based on the String input</returns>
		private INLET_COMBINATION_TYPE GetCombinationType(string StrCombinatinalType)
		{
			// Unrecognised text falls back to CURB_OPENING_AND_GRATE, the same result as
			// "CURB_OPENING_GRATE".
			switch (StrCombinatinalType.Trim().ToUpper())
			{
				case "CURB_OPENING_GRATE":
					return INLET_COMBINATION_TYPE.CURB_OPENING_AND_GRATE;
				case "CURB_SLOTTED_DRAIN":
					return INLET_COMBINATION_TYPE.SLOTTED_DRAIN_AND_GRATE;
				default:
					return INLET_COMBINATION_TYPE.CURB_OPENING_AND_GRATE;
			}
		}

		/// <summary>Gets the Inlet's location based on the AINP data</summary>
		/// <param name="StrInletLocation">StrInletLocation</param>
		/// <returns>INLET_LOCATION based on the String input</returns>
		private INLET_LOCATION GetInletLocation(string StrInletLocation)
		{
			// Matching is case-insensitive; for example "onsag" gives ON_SAG, and anything unknown
			// gives ON_GRADE.
			switch (StrInletLocation.Trim().ToUpper())
			{
				case "ONGRADE":
					return INLET_LOCATION.ON_GRADE;
				case "ONSAG":
					return INLET_LOCATION.ON_SAG;
				default:
					return INLET_LOCATION.ON_GRADE;
			}
		}

		/// <summary>Gets the Inlet's type based on the AINP data</summary>
		/// <param name="StrInletType">StrInletType</param>
		/// <returns>INLET_TYPE based on the String input</returns>
		private INLET_TYPE GetInletType(string StrInletType)
		{
			// "GRATE_INLET" maps to the rectangular grate, while circular grates need the longer
			// keyword. Unknown text gives COMBINATIONAL.
			switch (StrInletType.Trim().ToUpper())
			{
				case "COMB_INLET":
					return INLET_TYPE.COMBINATIONAL;
				case "CURBOPEN_INLET":
					return INLET_TYPE.CURB_OPENING;
				case "GRATE_INLET_CIRCULAR":
					return INLET_TYPE.GRATE_CIRCULAR;
				case "GRATE_INLET":
					return INLET_TYPE.GRATE_RECTANGULAR;
				case "MEDIAN_INLET":
					return INLET_TYPE.MEDIAN_DITCH;
				case "NONE_INLET":
					return INLET_TYPE.NONE;
				case "SLOTTEDDRAIN_INLET":
					return INLET_TYPE.SLOTTED_DRAIN;
				default:
					return INLET_TYPE.COMBINATIONAL;
			}
		}

		/// <summary>Gets the Inlet's Manufacturer Type based on the AINP data</summary>
		/// <param name="InletManufacturer">InletManufacturer</param>
		/// <param name="CurrInlet">CurrInlet</param>
		/// <returns>INLET_MANUFACTURE based on the String input</returns>
		private static INLET_MANUFACTURE GetInletManufactureType(string InletManufacturer, Inlet CurrInlet)
		{
			// The keyword is uppercased and then trimmed, and it contains a hyphen, "HEC-22". The
			// two capture-curve kinds return without assigning a specification, so the inlet keeps
			// whatever specification it already had.
			switch (InletManufacturer.ToUpper().Trim())
			{
				case "FHWA_HEC-22_GENERIC":
					CurrInlet.InletSpecification = new FHWAGenericInlet();
					return INLET_MANUFACTURE.FHWA_HEC_22;
				case "MAXIMUM_CAPTURE_CUTOFF":
					CurrInlet.InletSpecification = new CutoffInlet();
					return INLET_MANUFACTURE.MAX_CAPTURE_CUTOFF;
				case "GUTTER_DEPTH_CAPTURE_CURVE":
					return INLET_MANUFACTURE.GUTTER_DEPTH_CURVE;
				case "GUTTER_FLOW_CAPTURE_CURVE":
					return INLET_MANUFACTURE.GUTTER_FLOW_CURVE;
				case "NEENAH_FOUNDRY":
					CurrInlet.InletSpecification = new NeenahInlet();
					return INLET_MANUFACTURE.NEENAH_FOUNDARY;
				case "CALTRANS":
					CurrInlet.InletSpecification = new CaltransInlet();
					return INLET_MANUFACTURE.CALTRANS;
				case "FDOT":
					CurrInlet.InletSpecification = new FDOTInlet();
					return INLET_MANUFACTURE.FDOT;
				default:
					return INLET_MANUFACTURE.FHWA_HEC_22;
			}
		}

		#endregion

		#region Import Additional Options

		/// <summary> Import the additional options from the AINP file</summary>
		/// <param name="CurrDoc">Is the instance of [SSADocument]</param>
		private void ImportAdditionalOptions(SSADocument CurrDoc)
		{
			string[] ArrayStrLine = new string[] { " " };
			string strTag = string.Empty;
			string strValue = string.Empty;
			string[] strs = null;
			int TOCMethod = 0;

			try
			{
				// Each line of this section is a tag followed by its value.
				foreach (SECTION_PARAMETERS objEnd in (List<SECTION_PARAMETERS>)m_AINPData[AINP_SECTIONS.ADDITIONALOPTION])
				{
					strs = objEnd.Line.Split(ArrayStrLine, StringSplitOptions.RemoveEmptyEntries);
					if (strs.Length > 0)
					{
						strTag = strs[0];
						// Any line that passes the length check must have at least two tokens,
						// because a one-token line makes strs[1] throw IndexOutOfRangeException.
						strValue = strs[1];

						// Enum.IsDefined with a string accepts only an exact, case-sensitive
						// member name. Unknown tags are skipped, and defined tags that have no
						// case below change nothing.
						if (Enum.IsDefined(typeof(AINP_ADDITIONAL_OPTION_TAGS), strTag))
						{
							switch ((AINP_ADDITIONAL_OPTION_TAGS)Enum.Parse(typeof(AINP_ADDITIONAL_OPTION_TAGS), strTag))
							{
								case AINP_ADDITIONAL_OPTION_TAGS.SUBBASIN_HYDROGRAPH_METHOD:
									// "HEC-1" is matched literally because a hyphen cannot appear
									// in an enum member name. Other values go through Enum.Parse,
									// which is case-sensitive and throws ArgumentException for
									// unknown names; the exception propagates out of the import.
									if (strValue == "HEC-1")
										CurrDoc.ProjectOptions.HydrologyMethod = HYDROLOGY_METHOD.HEC_1;
									else
										CurrDoc.ProjectOptions.HydrologyMethod =
											(HYDROLOGY_METHOD)Enum.Parse(typeof(HYDROLOGY_METHOD), strValue);
									break;
								case AINP_ADDITIONAL_OPTION_TAGS.TIME_OF_CONCENTRATION:
									CurrDoc.ProjectOptions.TimeofConc = (TOC_METHOD)Enum.Parse(typeof(TOC_METHOD), strValue);
									break;
								case AINP_ADDITIONAL_OPTION_TAGS.MINIMUM_ALLOWABLE_TOC:
									CurrDoc.ProjectOptions.MinAllowableTOC = strValue.ToDoubleDef(0.0);
									break;
								case AINP_ADDITIONAL_OPTION_TAGS.STORM_DURATION_INDEX:
									CurrDoc.ProjectOptions.StormDuration = strValue.ToDoubleDef(20.0);
									break;
								case AINP_ADDITIONAL_OPTION_TAGS.RETURN_PERIOD:
									CurrDoc.ProjectOptions.RetrunPeriod = strValue.ToDoubleDef(0.0);
									break;
								case AINP_ADDITIONAL_OPTION_TAGS.DIRECT_INTENSITY:
									CurrDoc.ProjectOptions.DirectIntensity = strValue.ToDoubleDef(0.0);
									break;
								case AINP_ADDITIONAL_OPTION_TAGS.IDFCURVE_TYPE:
									CurrDoc.ProjectOptions.IDFCurveType = (IDF_CURVE_TYPE)Enum.Parse(typeof(IDF_CURVE_TYPE), strValue);
									break;
								case AINP_ADDITIONAL_OPTION_TAGS.SCS_TR55_METHOD:
									// The file enum and the document enum are bridged by numeric
									// value. The name is parsed as AINP_SCSTR55_TOC_METHOD, its
									// integer is turned into text, and that text is parsed as
									// SCSTR55_TOC_METHOD. A file name whose value is 2 therefore
									// yields the document member with value 2.
									TOCMethod = (int)Enum.Parse(typeof(AINP_SCSTR55_TOC_METHOD), strValue);
									CurrDoc.ProjectOptions.SCSTR55Method = (SCSTR55_TOC_METHOD)Enum.Parse(typeof(SCSTR55_TOC_METHOD), TOCMethod.ToString());
									break;
								case AINP_ADDITIONAL_OPTION_TAGS.DEPTH_ELEVATION_INDEX:
									// The elevation keyword includes a trailing period, "ELEV.";
									// any other text selects DEPTH.
									switch (strValue.Trim().ToUpper())
									{
										case "ELEV.":
											CurrDoc.ProjectOptions.DepthElevation = DEPTH_ELEVATION.ELEVATION; break;
										case "DEPTH":
											CurrDoc.ProjectOptions.DepthElevation = DEPTH_ELEVATION.DEPTH; break;
										default:
											CurrDoc.ProjectOptions.DepthElevation = DEPTH_ELEVATION.DEPTH; break;
									}
									break;
								case AINP_ADDITIONAL_OPTION_TAGS.DIAMETER_UNIT_INDEX:
									// The defaults are copied into a local, edited and assigned
									// back so the change reaches ProjectOptions. The value is
									// uppercased before parsing, so member names must be all upper
									// case.
									LINKS_DEFAULTS objLinks = CurrDoc.ProjectOptions.LinksDefaults;
									objLinks.DiaUnit = (DIAMETER_UNIT)Enum.Parse(typeof(DIAMETER_UNIT), strValue.ToUpper());
									CurrDoc.ProjectOptions.LinksDefaults = objLinks;
									break;
								case AINP_ADDITIONAL_OPTION_TAGS.POND_EXFILTRATION:
									CurrDoc.ProjectOptions.Exfiltration = (POND_EXFILTRATION)Enum.Parse(typeof(POND_EXFILTRATION), strValue);
									break;
								case AINP_ADDITIONAL_OPTION_TAGS.AREA_UNIT_INDEX:
									SUBBASIN_DEFAULTS objSubcatchment = CurrDoc.ProjectOptions.SubbasinDefaults;
									// "SQ.M" and "SQ.MT" both give SQ_M, and unrecognised text
									// gives AC.
									switch (strValue.Trim().ToUpper())
									{
										case "AC":
											objSubcatchment.AreaUnit = AREA_UNIT.AC; break;
										case "SQ.FT":
											objSubcatchment.AreaUnit = AREA_UNIT.SQ_FT; break;
										case "HA":
											objSubcatchment.AreaUnit = AREA_UNIT.HA; break;
										case "SQ.M":
										case "SQ.MT":
											objSubcatchment.AreaUnit = AREA_UNIT.SQ_M; break;
										default:
											objSubcatchment.AreaUnit = AREA_UNIT.AC; break;
									}
									CurrDoc.ProjectOptions.SubbasinDefaults = objSubcatchment;
									break;
								case AINP_ADDITIONAL_OPTION_TAGS.ASCENDING_LIMB:
									CurrDoc.ProjectOptions.AscendingLimb = strValue.ToDoubleDef(0.0);
									break;
								case AINP_ADDITIONAL_OPTION_TAGS.RESCEDING_LIMB:
									CurrDoc.ProjectOptions.ResendingLimb = strValue.ToDoubleDef(0.0);
									break;
								case AINP_ADDITIONAL_OPTION_TAGS.UNIT_HYDROGRAPH_METHOD:
									CurrDoc.ProjectOptions.HecUnitHydrograph = (HEC1_UNIT_HYDROGRAPH)Enum.Parse(typeof(HEC1_UNIT_HYDROGRAPH), strValue);
									break;
								case AINP_ADDITIONAL_OPTION_TAGS.LOSS_METHOD:
									CurrDoc.ProjectOptions.LossMethod = (HEC1_LOSS_METHOD)Enum.Parse(typeof(HEC1_LOSS_METHOD), strValue);
									break;
								case AINP_ADDITIONAL_OPTION_TAGS.GLOBAL_FLOW_UNITS:
									CurrDoc.ProjectOptions.GlobalFlowUnit = (FLOW_UNITS)Enum.Parse(typeof(FLOW_UNITS), strValue);
									break;
							}
						}
					}
				}
			}
			catch
			{
				throw;
			}
		}
		#endregion

	}
}
