/*
 * Writes five HEC-1 sections of the AINP text output: Clark unit hydrograph, primary loss,
 * physical basin parameters, main channel and second channel runoff. Each method follows the same
 * sequence. It writes the section tag through WriteSectionTag, then builds two header lines from
 * label arrays with composite format strings, a dashed border and one fixed-width row per
 * qualifying subbasin in CurrDoc.Areas, all in a StringBuilder. It then writes that buffer and a
 * blank line to the caller's StreamWriter. The methods share no state and do not close the writer;
 * their order in the file depends on the caller.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.Data.Shapes;
namespace Autodesk.SOLLETRO.SSA.IO
{
	public partial class AINPAccess
	{
		/// <summary>
		/// Clark Unit Hydrograph data.  If Maricopa is used, the parameters will be written in this section.
		/// </summary>
		private void WriteClarkHec1(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
		{

			string strTempWrite = string.Empty;// Temp variable for reading through and copying the strings
			string strTempVal = string.Empty; // Temp string for Assiming the values 
			// The ";;" prefix makes the border line a comment line in the output, and the border
			// later gets padded with dashes to its final width.
			string strBorders = ";;";
			StringBuilder sBuilder = null;
			//Maricopa Option is for 'M','B','Kb' in PAPADAKIS_KAZAN too.
			string strFormat = "{0, -18} {1, -16} {2, -16} {3, -14} {4, -16} {5, -16} {6, -16} {7, -16} {8, -16} {9, -16} {10, 1}";
			// The second header line has one more placeholder than strFormat, because strRow
			// carries the extra EQU_OPTION column. Each array must hold at least as many entries
			// as its format has placeholders, or AppendFormat throws a FormatException.
			string strRowFormat = "{0, -18} {1, -16} {2, -16} {3, -14} {4, -16} {5, -16} {6, -16} {7, -16} {8, -16} {9, -16} {10, -16} {11, 1}";
            string[] strLabel = { ";;", "Clark", "Storage", "Time Area", "Maricopa", "Maricopa", "Maricopa", "Has","Maricopa", "Flow Path", "Average" };
            string[] strRow = { ";;Name", "TOC", "Coeff.", "Curve", "M", "B", "Kb", "TimeAreaCurve","County", "Length", "Slope","EQU_OPTION" };
			// A default-constructed instance serves as the "nothing set" reference. A subbasin
			// whose PapadakisKazan equals it, by that type's Equals, gets "*" placeholders instead
			// of M, B and Kb.
			PAPADAKIS_KAZAN emptyPapadak = new PAPADAKIS_KAZAN();

			try
			{
				sBuilder = new StringBuilder();
				WriteSectionTag(AINP.AINP_SECTIONS.CLARK_HEC1.ToString(), AInpStreamWriter);

				sBuilder.AppendFormat(strFormat, (object[])strLabel);// string.Format : The SectionLabel can be taken as string
				sBuilder.AppendLine();
				sBuilder.AppendFormat(strRowFormat, (object[])strRow); // string.Format Takes(string,object[]); otherwise (string,int32,string,string...)
				sBuilder.AppendLine();
				// PadRight pads to a total width of half the buffer, which at this point holds
				// both header lines and their line breaks. For example, a 400-character buffer
				// gives ";;" followed by 198 dashes, 200 characters in all.
				strBorders = strBorders.PadRight(sBuilder.Length / 2, '-');
				sBuilder.Append(strBorders);
				sBuilder.AppendLine();

				// The foreach casts each element of Areas to Subbasin, so every entry there must
				// be a Subbasin.
				foreach (Subbasin oSubBasin in CurrDoc.Areas)
				{
					// Two leading spaces plus a 16-wide field match the 18-wide name column of the
					// header. A longer label is not truncated and pushes the following columns
					// right.
					sBuilder.AppendFormat("  {0, -16}", oSubBasin.Label);
					sBuilder.AppendFormat(" {0, -16}", oSubBasin.TimeofConc);
						sBuilder.AppendFormat(" {0, -16}", Convert.ToString(oSubBasin.HEC1.Clark.StorageCoefficient));

					// A handle above zero means a time-area curve is assigned, and its label is
					// looked up by entity handle in the document's curve collection. Otherwise "*"
					// marks the column as empty.
					if (oSubBasin.HEC1.Clark.TimeAreaCurveHandle > 0)
						sBuilder.AppendFormat(" {0, -14}", CurrDoc.Curves.GetCurve(CURVE_SEARCH_ON.ON_ENTITY_HANDLE, oSubBasin.HEC1.Clark.TimeAreaCurveHandle).Label);
					else
						sBuilder.AppendFormat(" {0, -14}", "*");

					if (!oSubBasin.PapadakisKazan.Equals(emptyPapadak))
					{
						// M, B and Kb are written together, so these three columns are either all
						// values or all "*".
						sBuilder.AppendFormat(" {0, -16}", Convert.ToString(oSubBasin.PapadakisKazan.M));
						sBuilder.AppendFormat(" {0, -16}", Convert.ToString(oSubBasin.PapadakisKazan.B));
						sBuilder.AppendFormat(" {0, -16}", Convert.ToString(oSubBasin.PapadakisKazan.Kb));
					}
					else
					{
						sBuilder.AppendFormat(" {0, -16}", "*");
						sBuilder.AppendFormat(" {0, -16}", "*");
						sBuilder.AppendFormat(" {0, -16}", "*");
					}
					// Boolean flags are written as "1" or "0" rather than True/False.
					sBuilder.AppendFormat(" {0, -16}", oSubBasin.HEC1.Clark.IsTimeAreaCurve ? "1" : "0");
					sBuilder.AppendFormat(" {0, -16}", oSubBasin.HEC1.Clark.IsMaricopaCounty ? "1" : "0");
					sBuilder.AppendFormat(" {0, -16}", Convert.ToString(oSubBasin.SubArea.FlowLength));

					// Average slope is written only when SubArea's hash code is not -1. Otherwise
					// the row has one value fewer before the equation option.
					if (oSubBasin.SubArea.GetHashCode() != -1)
					{
						sBuilder.AppendFormat(" {0, -16}", Convert.ToString(oSubBasin.SubArea.AverageSlope));
					}
					//segregate and write the equation option
					if (oSubBasin.HEC1.Clark.IsMaricopaCounty)
						sBuilder.AppendFormat(" {0, 1}", AINP.AINP_PAPADAKIS_EQUATION.MB.ToString().ToLower());
					else if (oSubBasin.PapadakisKazan.IsDirectKb)
						sBuilder.AppendFormat(" {0, 1}", "Kb");
					else
						sBuilder.AppendFormat(" {0, 1}", "*");

					// The row ends with the equation option. Maricopa County takes precedence and
					// writes the lowercased name of the MB enum value, a direct Kb writes "Kb",
					// and anything else writes "*".
					sBuilder.AppendLine();
				}

				// The table goes out in one write after all rows are built. If a row throws, the
				// section tag has already been written but none of the table has.
				AInpStreamWriter.WriteLine(sBuilder);  //string builder is passed directly... will call the toString() function
				AInpStreamWriter.WriteLine(); //Blank Line after every section.
			}
			catch
			{
				// A bare throw rethrows with the original stack trace, so the caller sees the
				// exception unchanged.
				throw;
			}
		}

		/// <summary>
		/// For the Subarea Loss Method the Clark Method, Initial/ Uniform Loss & Impervious Area are written.
		/// </summary>
		private void WritePrimaryLossClarkHec1(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
		{
			string strTempWrite = string.Empty;// Temp variable for reading through and copying the strings
			string strTempVal = string.Empty; // Temp string for Assiming the values 
			string strBorders = ";;";
			StringBuilder sBuilder = null;
			// The header has four columns, but loss rows carry three or five values depending on
			// the loss method, so wider rows extend past the header.
			string strFormat = "{0, -18} {1, -16} {2, -16} {3, -10}";
            string[] strLabel = { ";;", "Initial", "Uniform", "Impervious" };
            string[] strRow = { ";;Name", "Loss", "Loss", "Area" };

			try
			{
				sBuilder = new StringBuilder();
				WriteSectionTag(AINP.AINP_SECTIONS.PRIMARY_LOSS_HEC1.ToString(), AInpStreamWriter);

				sBuilder.AppendFormat(strFormat, (object[])strLabel);// string.Format : The SectionLabel can be taken as string
				sBuilder.AppendLine();
				sBuilder.AppendFormat(strFormat, (object[])strRow); // string.Format Takes(string,object[]); otherwise (string,int32,string,string...)
				sBuilder.AppendLine();
				strBorders = strBorders.PadRight(sBuilder.Length / 2, '-');
				sBuilder.Append(strBorders);
				sBuilder.AppendLine();

				foreach (Subbasin oSubBasin in CurrDoc.Areas)
				{

					// Subbasins without any HEC-1 subarea entries get no row at all. Each row that
					// is written reads the entry stored under the PRIMARY key.
					if (oSubBasin.LstHec1Subarea != null && oSubBasin.LstHec1Subarea.Count() > 0)
					{
						sBuilder.AppendFormat("  {0, -16}", oSubBasin.Label);
						// The loss method comes from the project options, so every row in this
						// section uses the same layout. Exponential, Green-Ampt and Holtan write
						// four parameters plus percent impervious area, SCS curve number and
						// uniform write two plus percent impervious, and an unlisted method writes
						// only the name.
						switch (CurrDoc.ProjectOptions.LossMethod)
						{
							case HEC1_LOSS_METHOD.EXPONENTIAL:
								HEC1LOSS.EXPONENTIAL oExp = oSubBasin.LstHec1Subarea[HEC1_SUBAREA_KEY.PRIMARY].HEC1LossMethod.ExponentialLoss;
								sBuilder.AppendFormat(" {0, -16}", Convert.ToString(oExp.InitialLossCoeff));
								sBuilder.AppendFormat(" {0, -16}", Convert.ToString(oExp.InitialRainfallLoss));
								sBuilder.AppendFormat(" {0, -10}", Convert.ToString(oExp.RainLossRate));
								sBuilder.AppendFormat(" {0, -10}", Convert.ToString(oExp.Exponent));
								// Percent impervious area comes from the loss method object, not
								// from the exponential parameters, and is always the last value in
								// the row.
								sBuilder.AppendFormat(" {0, -10}", Convert.ToString(oSubBasin.LstHec1Subarea[HEC1_SUBAREA_KEY.PRIMARY].HEC1LossMethod.PercentImperviousArea));
								break;
							case HEC1_LOSS_METHOD.GREEN_AMPT:
								HEC1LOSS.GREEN_AMPT oGA = oSubBasin.LstHec1Subarea[HEC1_SUBAREA_KEY.PRIMARY].HEC1LossMethod.GreenAmptLoss;
								sBuilder.AppendFormat(" {0, -16}", Convert.ToString(oGA.InitialLoss));
								sBuilder.AppendFormat(" {0, -16}", Convert.ToString(oGA.InitialDeficit));
								sBuilder.AppendFormat(" {0, -10}", Convert.ToString(oGA.SuctionHead));
								sBuilder.AppendFormat(" {0, -10}", Convert.ToString(oGA.Conductivity));
								sBuilder.AppendFormat(" {0, -10}", Convert.ToString(oSubBasin.LstHec1Subarea[HEC1_SUBAREA_KEY.PRIMARY].HEC1LossMethod.PercentImperviousArea));
								break;
							case HEC1_LOSS_METHOD.HOLTAN:
								HEC1LOSS.HOLTAN oHol = oSubBasin.LstHec1Subarea[HEC1_SUBAREA_KEY.PRIMARY].HEC1LossMethod.HoltanLoss;
								sBuilder.AppendFormat(" {0, -16}", Convert.ToString(oHol.LossRate));
								sBuilder.AppendFormat(" {0, -16}", Convert.ToString(oHol.InfiltrationRate));
								sBuilder.AppendFormat(" {0, -10}", Convert.ToString(oHol.InitialStorage));
								sBuilder.AppendFormat(" {0, -10}", Convert.ToString(oHol.Exponent));
								sBuilder.AppendFormat(" {0, -10}", Convert.ToString(oSubBasin.LstHec1Subarea[HEC1_SUBAREA_KEY.PRIMARY].HEC1LossMethod.PercentImperviousArea));
								break;
							case HEC1_LOSS_METHOD.SCS_CURVE_NUMBER:
								HEC1LOSS.SCS_CURVE_NUMBER oScs = oSubBasin.LstHec1Subarea[HEC1_SUBAREA_KEY.PRIMARY].HEC1LossMethod.CurveNumberLoss;
								// SCS rows have only curve number and initial abstraction before
								// the impervious percentage, so they are shorter than exponential
								// rows.
								sBuilder.AppendFormat(" {0, -16}", Convert.ToString(oScs.CurveNumber));
								sBuilder.AppendFormat(" {0, -16}", Convert.ToString(oScs.InitialAbstraction));
								sBuilder.AppendFormat(" {0, -10}", Convert.ToString(oSubBasin.LstHec1Subarea[HEC1_SUBAREA_KEY.PRIMARY].HEC1LossMethod.PercentImperviousArea));
								break;
							case HEC1_LOSS_METHOD.UNIFORM:
								HEC1LOSS.UNIFORM oUni = oSubBasin.LstHec1Subarea[HEC1_SUBAREA_KEY.PRIMARY].HEC1LossMethod.UniformLoss;
								sBuilder.AppendFormat(" {0, -16}", Convert.ToString(oUni.InitialLoss));
								sBuilder.AppendFormat(" {0, -16}", Convert.ToString(oUni.UniformLoss));
								sBuilder.AppendFormat(" {0, -10}", Convert.ToString(oSubBasin.LstHec1Subarea[HEC1_SUBAREA_KEY.PRIMARY].HEC1LossMethod.PercentImperviousArea));
								break;
							default:
								break;
						}


						sBuilder.AppendLine();
					}
				}

				AInpStreamWriter.WriteLine(sBuilder);  //string builder is passed directly... will call the toString() function
				// WriteLine("") writes the same blank separator line as WriteLine() in the Clark
				// section.
				AInpStreamWriter.WriteLine(""); //Blank Line after every section.
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Get all the Physical_HEC1 Parameters AINP Output!
		/// </summary>
		private void WritePhysicalHec1(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
		{
			string strBorders = ";;";
			StringBuilder sBuilder = null;
			string strFormat = "{0, -18} {1, -16} {2, -16} {3, -16} {4, -16} {5, 1}";
            string[] strLabel = { ";;", "Basin", "Base", "Recession", "Recession", "Has Base" };
            string[] strRow = { ";;Name", "Area", "Flow", "Flow", "Coeff.", "Flow" };
			HEC1 emptyHec1 = new HEC1();

			try
			{
				sBuilder = new StringBuilder();
				WriteSectionTag(AINP.AINP_SECTIONS.PHYSICAL_HEC1.ToString(), AInpStreamWriter);

				sBuilder.AppendFormat(strFormat, (object[])strLabel);// string.Format : The SectionLabel can be taken as string
				sBuilder.AppendLine();
				sBuilder.AppendFormat(strFormat, (object[])strRow); // string.Format Takes(string,object[]); otherwise (string,int32,string,string...)
				sBuilder.AppendLine();
				strBorders = strBorders.PadRight(sBuilder.Length / 2, '-');
				sBuilder.Append(strBorders);
				sBuilder.AppendLine();

				// Unlike the loss and channel sections, this one writes a row for every subbasin
				// with no filtering.
				foreach (Subbasin oSubBasin in CurrDoc.Areas)
				{
					sBuilder.AppendFormat("  {0, -16}", oSubBasin.Label);
					// Values are written through their own ToString, so the number formatting
					// follows each property's type.
					sBuilder.AppendFormat(" {0, -16}", oSubBasin.AreaMeasured.ToString());
					sBuilder.AppendFormat(" {0, -16}", oSubBasin.HEC1.InitialBaseFlow.ToString());
					sBuilder.AppendFormat(" {0, -16}", oSubBasin.HEC1.RecessionBaseFlow.ToString());
					sBuilder.AppendFormat(" {0, -16}", oSubBasin.HEC1.RecessionConstant.ToString());

					//If the value is true, BaseFlow writes as 5 
					if (oSubBasin.HEC1.IsBaseFlow)
						sBuilder.AppendFormat(" {0, -16}", "5");
					else
						sBuilder.AppendFormat(" {0, -16}", "0");

					sBuilder.AppendLine();
				}

				AInpStreamWriter.WriteLine(sBuilder);  //string builder is passed directly... will call the toString() function
				AInpStreamWriter.WriteLine(""); //Blank Line after every section.
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Sets all the Main_Channel parameters to AINP
		/// </summary>
		private void WriteMainChannelRunoff(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
		{
			string strBorders = ";;";
			StringBuilder sBuilder = null;
			// Both values are declared once per call, not once per subbasin. A branch below that
			// does not assign them, or a shape cast that fails, leaves whatever an earlier row
			// set, and they stay 0 only until the first assignment.
			double dBottomWidth = 0;
			double dSlope = 0;

			// The 68-wide first label column spans the name, length, slope and roughness row
			// columns, so "Contributing" sits over Area. The 33-wide column puts "Side" over both
			// Slope and Shape, which makes the two header lines read "Side Slope", "Cross Section
			// Curve", "Channel Routing" and "Has Cross Section".
			string strLabelFormat = "{0, -68} {1, -16} {2, -16} {3, -33} {4, -16} {5, -14} {6, 1}";
			string strRowFormat = "{0, -18} {1, -16} {2, -16} {3, -16} {4, -16} {5, -16} {6, -16} {7, -15} {8, -16} {9, -14} {10, 1}";
            string[] strLabel = { ";;", "Contributing", "Bottom", "Side", "Cross Section", "Channel", "Has Cross" };
            string[] strRow = { ";;Name", "Length", "Slope", "Roughness", "Area", "Width", "Slope", "Shape", "Curve", "Routing", "Section" };

			try
			{
				sBuilder = new StringBuilder();
				WriteSectionTag(AINP.AINP_SECTIONS.MAIN_CHANNEL_HEC1.ToString(), AInpStreamWriter);

				sBuilder.AppendFormat(strLabelFormat, (object[])strLabel);// string.Format : The SectionLabel can be taken as string
				sBuilder.AppendLine();
				sBuilder.AppendFormat(strRowFormat, (object[])strRow); // string.Format Takes(string,object[]); otherwise (string,int32,string,string...)
				sBuilder.AppendLine();
				strBorders = strBorders.PadRight(sBuilder.Length / 2, '-');
				sBuilder.Append(strBorders);
				sBuilder.AppendLine();

				foreach (Subbasin oSubBasin in CurrDoc.Areas)
				{
					// A subbasin gets a row only if its channel runoff collection exists, is
					// non-empty and contains a MAIN entry.
					if (oSubBasin.LstChannelRunoff != null && oSubBasin.LstChannelRunoff.Count() > 0)
					{
						if (oSubBasin.LstChannelRunoff.ContainsKey(HEC1_CHANNEL_KEY.MAIN))
						{
							// Channel rows use two spaces plus an 18-wide name field, which is
							// wider than the 16-wide name field in the other sections.
							sBuilder.AppendFormat("  {0, -18}", oSubBasin.Label);
							sBuilder.AppendFormat(" {0, -16}", oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.MAIN].ChannelLength);
							sBuilder.AppendFormat(" {0, -16}", oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.MAIN].ChannelSlope);
							sBuilder.AppendFormat(" {0, -16}", oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.MAIN].ManningsRoughness);
							sBuilder.AppendFormat(" {0, -16}", oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.MAIN].ContributingArea);

							// The shape decides where width and slope come from. Circular uses its
							// diameter as width and sets no slope, trapezoidal uses bottom width
							// and left side slope, deep uses the rectangular width, and any other
							// shape type is read as trapezoidal.
							switch (oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.MAIN].ChannelShapeType)
							{
								case HEC1_CHANNEL_SHAPE.CIRC:
									// The cast yields null if ShapeProps is not actually Circular,
									// and then neither variable changes.
									Circular oCrc = (oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.MAIN].ShapeProps as Circular);
									if (oCrc != null)
									{
										dBottomWidth = oCrc.Diameter;
									}
									break;
								case HEC1_CHANNEL_SHAPE.TRAP:
									Trapezodial oTre = (oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.MAIN].ShapeProps as Trapezodial);
									if (oTre != null)
									{
										dBottomWidth = oTre.BottomWidth;
										dSlope = oTre.LeftSideSlope;
									}
									break;
								case HEC1_CHANNEL_SHAPE.DEEP:
									Rectangular oRec = (oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.MAIN].ShapeProps as Rectangular);
									if (oRec != null)
									{
										dBottomWidth = oRec.Width;
									}
									break;
								default:
									Trapezodial oDef = (oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.MAIN].ShapeProps as Trapezodial);
									if (oDef != null)
									{
										dBottomWidth = oDef.BottomWidth;
										dSlope = oDef.LeftSideSlope;
									}
									break;

							}
							sBuilder.AppendFormat(" {0, -16}", dBottomWidth);
							sBuilder.AppendFormat(" {0, -16}", dSlope);
							// The shape enum is written by name, for example CIRC or TRAP.
							sBuilder.AppendFormat(" {0, -15}", oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.MAIN].ChannelShapeType);
							// The curve column is always written as "0".
							sBuilder.AppendFormat(" {0, -16}", "0");
							// The routing method comes from the subbasin's kinematic wave settings
							// rather than from the channel entry, so main and second channel rows
							// of one subbasin show the same value.
							sBuilder.AppendFormat(" {0, -14}", oSubBasin.HEC1.KinematicWave.RoutingMethod.ToString());

							// The in-use flag fills the last column as "1" or "0".
							if (oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.MAIN].IsChannelInUse)
								sBuilder.AppendFormat(" {0, 1}", "1");
							else
								sBuilder.AppendFormat(" {0, 1}", "0");

							sBuilder.AppendLine();
						}
					}
				}

				AInpStreamWriter.WriteLine(sBuilder);  //string builder is passed directly... will call the toString() function
				AInpStreamWriter.WriteLine(""); //Blank Line after every section.
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Sets all the Second_Channel paramters to AINP
		/// </summary>
		private void WriteSecondChannelRunoff(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
		{
			string strBorders = ";;";
			StringBuilder sBuilder = null;
			double dBottomWidth = 0;
			// As in the main channel section, width and slope persist across rows within one call
			// and are overwritten only by the branches that assign them.
			double dSlope = 0;

			string strLabelFormat = "{0, -68} {1, -16} {2, -16} {3, -33} {4, -16} {5, -14} {6, 1}";
			string strRowFormat = "{0, -18} {1, -16} {2, -16} {3, -16} {4, -16} {5, -16} {6, -16} {7, -15} {8, -16} {9, -14} {10, 1}";
            // The layout matches the main channel section except for the last header, which reads
            // "Has Second Channel" here.
            string[] strLabel = { ";;", "Contributing", "Bottom", "Side", "Cross Section", "Channel", "Has Second" };
            string[] strRow = { ";;Name", "Length", "Slope", "Roughness", "Area", "Width", "Slope", "Shape", "Curve", "Routing", "Channel" };

			try
			{
				sBuilder = new StringBuilder();
				WriteSectionTag(AINP.AINP_SECTIONS.SECOND_CHANNEL_HEC1.ToString(), AInpStreamWriter);

				sBuilder.AppendFormat(strLabelFormat, (object[])strLabel);// string.Format : The SectionLabel can be taken as string
				sBuilder.AppendLine();
				sBuilder.AppendFormat(strRowFormat, (object[])strRow); // string.Format Takes(string,object[]); otherwise (string,int32,string,string...)
				sBuilder.AppendLine();
				strBorders = strBorders.PadRight(sBuilder.Length / 2, '-');
				sBuilder.Append(strBorders);
				sBuilder.AppendLine();

				foreach (Subbasin oSubBasin in CurrDoc.Areas)
				{
					if (oSubBasin.LstChannelRunoff != null && oSubBasin.LstChannelRunoff.Count() > 0)
					{
						// Rows read the SECOND entry, so a subbasin can appear in both channel
						// sections if it has both keys.
						if (oSubBasin.LstChannelRunoff.ContainsKey(HEC1_CHANNEL_KEY.SECOND))
						{
							sBuilder.AppendFormat("  {0, -18}", oSubBasin.Label);
							sBuilder.AppendFormat(" {0, -16}", oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.SECOND].ChannelLength);
							sBuilder.AppendFormat(" {0, -16}", oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.SECOND].ChannelSlope);
							sBuilder.AppendFormat(" {0, -16}", oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.SECOND].ManningsRoughness);
							sBuilder.AppendFormat(" {0, -16}", oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.SECOND].ContributingArea);

							switch (oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.SECOND].ChannelShapeType)
							{
								case HEC1_CHANNEL_SHAPE.CIRC:
									Circular oCrc = (oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.SECOND].ShapeProps as Circular);
									if (oCrc != null)
									{
										dBottomWidth = oCrc.Diameter;
									}
									break;
								case HEC1_CHANNEL_SHAPE.TRAP:
									Trapezodial oTre = (oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.SECOND].ShapeProps as Trapezodial);
									if (oTre != null)
									{
										dBottomWidth = oTre.BottomWidth;
										dSlope = oTre.LeftSideSlope;
									}
									break;
								case HEC1_CHANNEL_SHAPE.DEEP:
									Rectangular oRec = (oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.SECOND].ShapeProps as Rectangular);
									if (oRec != null)
									{
										dBottomWidth = oRec.Width;
									}
									break;
								default:
									// The default branch again treats an unlisted shape type as
									// trapezoidal, reading bottom width and left side slope.
									Trapezodial oDef = (oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.SECOND].ShapeProps as Trapezodial);
									if (oDef != null)
									{
										dBottomWidth = oDef.BottomWidth;
										dSlope = oDef.LeftSideSlope;
									}
									break;

							}
							sBuilder.AppendFormat(" {0, -16}", dBottomWidth);
							sBuilder.AppendFormat(" {0, -16}", dSlope);
							sBuilder.AppendFormat(" {0, -15}", oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.SECOND].ChannelShapeType);
							sBuilder.AppendFormat(" {0, -16}", "0");
							// This is the same kinematic wave routing method written for the
							// subbasin's main channel row.
							sBuilder.AppendFormat(" {0, -14}", oSubBasin.HEC1.KinematicWave.RoutingMethod.ToString());

							// For the second channel, the in-use flag reports whether that second
							// channel is active.
							if (oSubBasin.LstChannelRunoff[HEC1_CHANNEL_KEY.SECOND].IsChannelInUse)
								sBuilder.AppendFormat(" {0, 1}", "1");
							else
								sBuilder.AppendFormat(" {0, 1}", "0");

							sBuilder.AppendLine();
						}
					}
				}

				AInpStreamWriter.WriteLine(sBuilder);  //string builder is passed directly... will call the toString() function
				AInpStreamWriter.WriteLine(""); //Blank Line after every section.
			}
			catch
			{
				throw;
			}
		}
	}
	// end of the AINPAccess
}
