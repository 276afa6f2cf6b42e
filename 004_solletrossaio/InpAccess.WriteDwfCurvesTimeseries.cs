/*
 * Writes four sections of an INP text file from an SSADocument: dry-weather inflows, curves, time
 * series and patterns, with SetCurveType supplying the curve keyword for WriteCurves. Each writer
 * builds its section in a StringBuilder. It writes a section tag through WriteSectionTag, then a
 * column header chosen by m_WritingMode (plain labels for DEFAULT, Res_-prefixed ones for
 * INPUT_DETAIL), then a ";;" line padded with dashes, then fixed-width rows, and finally the
 * builder text plus a blank line to the shared StreamWriter. Objects are stored as handles and
 * turned into labels with GetLabelDef over the document's collections.
 */
using System.Linq;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.IO
{
	public partial class InpAccess
	{
		/// <summary>
		/// Unlike the other writers, this one writes its tag and header even when CurrDoc.Inflows
		/// has nothing to write. Each inflow can give one row from DryWheatherFlowData plus one row
		/// per usable entry of LstDryWheatherInflows.
		/// </summary>
		private void WriteDWF(SSADocument CurrDoc, System.IO.StreamWriter InpStreamWriter)
		{
			string text = string.Empty;
			string text2 = ";;";
			System.Text.StringBuilder stringBuilder = null;
			int num = 0;
			// Negative widths left-justify each field, so "{0, -16}" pads a node label to 16
			// characters.
			string text3 = "{0, -33} {1,-10} {2,-8}";
			string text4 = "{0, -16} {1,-16} {2,-10} {3,-8}";
			string[] array = new string[3]
			{
				";;",
				"Average",
				"Time"
			};
			string[] array2 = new string[4]
			{
				";;Node",
				"Parameter",
				"Value",
				"Patterns"
			};
			string[] array3 = new string[3]
			{
				";;",
				"Res_Average",
				"Res_Time"
			};
			string[] array4 = new string[4]
			{
				";;Res_Node",
				"Res_Parameter",
				"Res_Value",
				"Res_Patterns"
			};
			try
			{
				stringBuilder = new System.Text.StringBuilder();
				// The tag goes straight to the stream, so it lands above the header that is still
				// held in the builder.
				WriteSectionTag(INP.INP_SECTIONS.DWF.ToString(), InpStreamWriter, text);
				// Any other mode appends no header text, but the dashed line below is still
				// written.
				switch (m_WritingMode)
				{
				case INP.WRITING_MODE.DEFAULT:
					stringBuilder.AppendFormat(text3, array);
					stringBuilder.AppendLine();
					stringBuilder.AppendFormat(text4, array2);
					break;
				case INP.WRITING_MODE.INPUT_DETAIL:
					stringBuilder.AppendFormat(text3, array3);
					stringBuilder.AppendLine();
					stringBuilder.AppendFormat(text4, array4);
					break;
				}
				stringBuilder.AppendLine();
				// The builder holds two header lines at this point, so half its length gives a
				// dash line about as wide as one of them, line break included.
				text2 = text2.PadRight(stringBuilder.Length / 2, '-');
				stringBuilder.Append(text2);
				stringBuilder.AppendLine();
				// A row is written only for inflows with a positive NodeHandle; the list entries
				// below are also skipped when NodeHandle is not positive.
				foreach (Data.Hydraulics.Nodes.Inflow item in CurrDoc.Inflows)
				{
					if (item.NodeHandle > 0)
					{
						// double.MinValue marks an average that is not set, and such an inflow
						// gets no row from DryWheatherFlowData. Its list entries are still
						// visited.
						if (item.DryWheatherFlowData.AverageInflow.IsEqual(double.MinValue))
						{
							continue;
						}
						// The node label is looked up in the document's Nodes, with "*" passed as
						// the default argument.
						stringBuilder.AppendFormat("{0, -16}", ElementUtils.ExtensionMethods.GetLabelDef(((SOLLETRO.Data.SOLLETRODocument)CurrDoc).Nodes.Cast<SOLLETRO.Data.SOLLETROObject>(), item.NodeHandle, "*"));
						{
							if (item.DryWheatherData.PollutantHandle > 0)
							{
								stringBuilder.AppendFormat(" {0, -16}", "FLOW");
							}
							else
							{
								stringBuilder.AppendFormat(" {0, -16}", "FLOW");
							}
							{
								if (item.DryWheatherFlowData.AverageInflow.IsNE(double.MinValue))
								{
									// Convert.ToString formats the double with the current
									// culture.
									stringBuilder.AppendFormat(" {0, -10}", System.Convert.ToString(item.DryWheatherFlowData.AverageInflow));
								}
								else
								{
									stringBuilder.AppendFormat(" {0, -10}", string.Empty);
								}
								// Four pattern columns always follow. A missing handle writes an
								// empty quoted pair "" so later columns keep their position.
								if (item.DryWheatherFlowData.TimePattern1Handle > 0)
								{
									stringBuilder.AppendFormat(" {0, 1}", "\"" + ElementUtils.ExtensionMethods.GetLabelDef(CurrDoc.Patterns.Cast<SOLLETRO.Data.SOLLETROObject>(), item.DryWheatherFlowData.TimePattern1Handle, "\"\"") + "\"");
								}
								else
								{
									stringBuilder.AppendFormat(" {0, 1}", "\"\"");
								}
								if (item.DryWheatherFlowData.TimePattern2Handle > 0)
								{
									// Patterns 2 to 4 carry a space inside the opening quote, so
									// the field starts with two spaces before the quote.
									stringBuilder.AppendFormat(" {0, 1}", " \"" + ElementUtils.ExtensionMethods.GetLabelDef(CurrDoc.Patterns.Cast<SOLLETRO.Data.SOLLETROObject>(), item.DryWheatherFlowData.TimePattern2Handle, "\"\"") + "\"");
								}
								else
								{
									stringBuilder.AppendFormat(" {0, 1}", "\"\"");
								}
								if (item.DryWheatherFlowData.TimePattern3Handle > 0)
								{
									stringBuilder.AppendFormat(" {0, 1}", " \"" + ElementUtils.ExtensionMethods.GetLabelDef(CurrDoc.Patterns.Cast<SOLLETRO.Data.SOLLETROObject>(), item.DryWheatherFlowData.TimePattern3Handle, "\"\"") + "\"");
								}
								else
								{
									stringBuilder.AppendFormat(" {0, 1}", "\"\"");
								}
								if (item.DryWheatherFlowData.TimePattern4Handle > 0)
								{
									stringBuilder.AppendFormat(" {0, 1}", " \"" + ElementUtils.ExtensionMethods.GetLabelDef(CurrDoc.Patterns.Cast<SOLLETRO.Data.SOLLETROObject>(), item.DryWheatherFlowData.TimePattern4Handle, "\"\"") + "\"");
								}
								else
								{
									stringBuilder.AppendFormat(" {0, 1}", "\"\"");
								}
							}
						}
						stringBuilder.AppendLine();
					}
					// Count() on the list walks the sequence on each loop test, once per
					// iteration.
					if (item.LstDryWheatherInflows != null && item.LstDryWheatherInflows.Count() > 0)
					{
						num = 0;
						for (; num < item.LstDryWheatherInflows.Count(); num++)
						{
							// The same double.MinValue sentinel skips list entries without writing
							// anything for them.
							if (item.LstDryWheatherInflows[num].AverageInflow.IsEqual(double.MinValue))
							{
								continue;
							}
							// This overwrites the inflow's DryWheatherData. After the loop it
							// holds the last entry that was not skipped, and the first block reads
							// PollutantHandle from that property.
							item.DryWheatherData = item.LstDryWheatherInflows[num];
							if (item.NodeHandle > 0)
							{
								stringBuilder.AppendFormat("{0, -16}", ElementUtils.ExtensionMethods.GetLabelDef(((SOLLETRO.Data.SOLLETRODocument)CurrDoc).Nodes.Cast<SOLLETRO.Data.SOLLETROObject>(), item.NodeHandle, "*"));
								{
									if (item.DryWheatherData.PollutantHandle > 0)
									{
										// A positive pollutant handle writes the pollutant's
										// label, with "FLOW" as the default argument. Otherwise
										// the row is a flow row.
										stringBuilder.AppendFormat(" {0, -16}", ElementUtils.ExtensionMethods.GetLabelDef(CurrDoc.Pollutants.Cast<SOLLETRO.Data.SOLLETROObject>(), item.DryWheatherData.PollutantHandle, "FLOW"));
									}
									else
									{
										stringBuilder.AppendFormat(" {0, -16}", "FLOW");
									}
									{
										if (item.DryWheatherData.AverageInflow.IsNE(double.MinValue))
										{
											stringBuilder.AppendFormat(" {0, -10}", System.Convert.ToString(item.DryWheatherData.AverageInflow));
										}
										else
										{
											stringBuilder.AppendFormat(" {0, -10}", string.Empty);
										}
										// Entries of TimePatternHandle fill the four pattern
										// columns by position. If the list is null or too short,
										// an empty quoted pair keeps the column. If the list is
										// long enough but the handle fails the sign test, nothing
										// is written for that column and the following fields
										// shift left.
										if (item.DryWheatherData.TimePatternHandle != null && item.DryWheatherData.TimePatternHandle.Count >= 1)
										{
											// The first handle passes at zero or above, while the
											// later three need to be above zero.
											if (item.DryWheatherData.TimePatternHandle.ElementAt(0) >= 0)
											{
												stringBuilder.AppendFormat(" {0, 1}", "\"" + ElementUtils.ExtensionMethods.GetLabelDef(CurrDoc.Patterns.Cast<SOLLETRO.Data.SOLLETROObject>(), item.DryWheatherData.TimePatternHandle.ElementAt(0), "\"\"") + "\"");
											}
										}
										else
										{
											stringBuilder.AppendFormat(" {0, 1}", "\"\"");
										}
										if (item.DryWheatherData.TimePatternHandle != null && item.DryWheatherData.TimePatternHandle.Count >= 2)
										{
											if (item.DryWheatherData.TimePatternHandle.ElementAt(1) > 0)
											{
												stringBuilder.AppendFormat(" {0, 1}", " \"" + ElementUtils.ExtensionMethods.GetLabelDef(CurrDoc.Patterns.Cast<SOLLETRO.Data.SOLLETROObject>(), item.DryWheatherData.TimePatternHandle.ElementAt(1), "\"\"") + "\"");
											}
										}
										else
										{
											stringBuilder.AppendFormat(" {0, 1}", "\"\"");
										}
										if (item.DryWheatherData.TimePatternHandle != null && item.DryWheatherData.TimePatternHandle.Count >= 3)
										{
											if (item.DryWheatherData.TimePatternHandle.ElementAt(2) > 0)
											{
												stringBuilder.AppendFormat(" {0, 1}", " \"" + ElementUtils.ExtensionMethods.GetLabelDef(CurrDoc.Patterns.Cast<SOLLETRO.Data.SOLLETROObject>(), item.DryWheatherData.TimePatternHandle.ElementAt(2), "\"\"") + "\"");
											}
										}
										else
										{
											stringBuilder.AppendFormat(" {0, 1}", "\"\"");
										}
										// The fourth column is filled only when the list holds
										// exactly four handles. A longer list falls to the
										// empty-pair branch.
										if (item.DryWheatherData.TimePatternHandle != null && item.DryWheatherData.TimePatternHandle.Count == 4)
										{
											if (item.DryWheatherData.TimePatternHandle.ElementAt(3) > 0)
											{
												stringBuilder.AppendFormat(" {0, 1}", " \"" + ElementUtils.ExtensionMethods.GetLabelDef(CurrDoc.Patterns.Cast<SOLLETRO.Data.SOLLETROObject>(), item.DryWheatherData.TimePatternHandle.ElementAt(3), "\"\"") + "\"");
											}
										}
										else
										{
											stringBuilder.AppendFormat(" {0, 1}", "\"\"");
										}
									}
								}
								stringBuilder.AppendLine();
							}
						}
					}
				}
				// Writes the builder's accumulated text, then an empty line that separates this
				// section from the next.
				InpStreamWriter.WriteLine(stringBuilder);
				InpStreamWriter.WriteLine(string.Empty);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Writes the section only when the document has curves. Each data point becomes one row
		/// that repeats the curve label, with the type keyword on the first row only.
		/// </summary>
		private void WriteCurves(SSADocument CurrDoc, System.IO.StreamWriter InpStreamWriter)
		{
			string text = string.Empty;
			string text2 = ";;";
			System.Text.StringBuilder stringBuilder = null;
			string text3 = string.Empty;
			int num = 0;
			string text4 = "{0, -18} {1,-10} {2,-10} {3,1}";
			string[] array = new string[4]
			{
				";;Name",
				"Type",
				"X-Value",
				"Y-Value"
			};
			string[] array2 = new string[4]
			{
				";;Res_Name",
				"Res_Type",
				"Res_X-Value",
				"Res_Y-Value"
			};
			try
			{
				if (CurrDoc.Curves != null && CurrDoc.Curves.Count() > 0)
				{
					stringBuilder = new System.Text.StringBuilder();
					WriteSectionTag(INP.INP_SECTIONS.CURVES.ToString(), InpStreamWriter, text);
					switch (m_WritingMode)
					{
					case INP.WRITING_MODE.DEFAULT:
						stringBuilder.AppendFormat(text4, array);
						stringBuilder.AppendLine();
						break;
					case INP.WRITING_MODE.INPUT_DETAIL:
						stringBuilder.AppendFormat(text4, array2);
						stringBuilder.AppendLine();
						break;
					}
					// The dash line is as long as the header line in the builder, including its
					// line break.
					text2 = text2.PadRight(stringBuilder.Length, '-');
					stringBuilder.Append(text2);
					stringBuilder.AppendLine();
					foreach (Data.Others.Curve curve in CurrDoc.Curves)
					{
						// Curves of the listed types produce no output at all, not even their
						// description lines.
						switch (curve.CurveType)
						{
						case Data.CURVE_TYPE.DISTRIBUTION_PENALTY:
						case Data.CURVE_TYPE.PUMP_EFFICIENCY:
						case Data.CURVE_TYPE.RECIRCULATION_DIRECTION:
						case Data.CURVE_TYPE.RECIRCULATION_FRACTION:
						case Data.CURVE_TYPE.HEC1_UNIT_HYDROGRAPH:
						case Data.CURVE_TYPE.OFFSTREAM_STORAGE:
							break;
						default:
							// Each line of a multi-line description is turned into an INP comment
							// by putting ";" after every newline.
							if (curve.Description.Length > 0)
							{
								stringBuilder.Append(";" + curve.Description.Replace("\n", "\n;"));
								stringBuilder.AppendLine();
							}
							// A curve with no CurveData writes its description but no rows.
							for (num = 0; num < curve.CurveData.Count(); num++)
							{
								stringBuilder.AppendFormat("  {0, -16}", ((SOLLETRO.Data.SOLLETROObject)curve).Label.Replace("ï¿½", " "));
								if (num == 0)
								{
									// The type keyword appears only on the first row. Later rows
									// leave the column blank, so the rows read as one curve.
									SetCurveType(curve.CurveType, ref text3);
									stringBuilder.AppendFormat(" {0, -10}", text3);
								}
								else
								{
									stringBuilder.AppendFormat(" {0, -10}", string.Empty);
								}
								// X and Y come from the point at the same index and are formatted
								// with the current culture.
								stringBuilder.AppendFormat(" {0, -10}", System.Convert.ToString(curve.CurveData[num].XCoor));
								stringBuilder.AppendFormat(" {0, 1}", System.Convert.ToString(curve.CurveData[num].YCoor));
								stringBuilder.AppendLine();
							}
							break;
						}
					}
					InpStreamWriter.WriteLine(stringBuilder);
					InpStreamWriter.WriteLine(string.Empty);
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Sets CurveType to the INP keyword for a curve type, mostly lower-cased with the first
		/// letter raised, so PUMP_TYPE1 gives "pump1" and then "Pump1".
		/// </summary>
		private void SetCurveType(Data.CURVE_TYPE CurrCurveType, ref string CurveType)
		{
			try
			{
				switch (CurrCurveType)
				{
				case Data.CURVE_TYPE.FLOW_DIVERSION:
					CurveType = INP.INPCURVE_TYPE.DIVERSION.ToString().ToLower();
					// Replace swaps every occurrence of the first character, not only the leading
					// one. For "diversion" only the first "d" matches, giving "Diversion".
					CurveType = CurveType.Replace(CurveType.Substring(0, 1), CurveType.Substring(0, 1).ToUpper());
					break;
				case Data.CURVE_TYPE.FLOODING_WEIR:
					// No ToLower here, so the keyword keeps the casing of the enum name.
					CurveType = INP.INPCURVE_TYPE.DIVERSION.ToString();
					CurveType = CurveType.Replace(CurveType.Substring(0, 1), CurveType.Substring(0, 1).ToUpper());
					break;
				case Data.CURVE_TYPE.INLET:
					// Inlet curves are written as diversion curves when m_SectionWritingMode is
					// SIMULATION, and under the INLETCURVE name otherwise.
					if (m_SectionWritingMode == AINP.SECTION_WRITING_MODE.SIMULATION)
					{
						CurveType = INP.INPCURVE_TYPE.DIVERSION.ToString();
						CurveType = CurveType.Replace(CurveType.Substring(0, 1), CurveType.Substring(0, 1).ToUpper());
					}
					else
					{
						CurveType = INP.INPCURVE_TYPE.INLETCURVE.ToString();
					}
					break;
				case Data.CURVE_TYPE.OUTFALL_TIDAL:
					CurveType = INP.INPCURVE_TYPE.TIDAL.ToString().ToLower();
					CurveType = CurveType.Replace(CurveType.Substring(0, 1), CurveType.Substring(0, 1).ToUpper());
					break;
				case Data.CURVE_TYPE.PUMP_TYPE1:
					CurveType = INP.INPCURVE_TYPE.PUMP1.ToString().ToLower();
					CurveType = CurveType.Replace(CurveType.Substring(0, 1), CurveType.Substring(0, 1).ToUpper());
					break;
				case Data.CURVE_TYPE.PUMP_TYPE2:
					CurveType = INP.INPCURVE_TYPE.PUMP2.ToString().ToLower();
					CurveType = CurveType.Replace(CurveType.Substring(0, 1), CurveType.Substring(0, 1).ToUpper());
					break;
				case Data.CURVE_TYPE.PUMP_TYPE3:
					CurveType = INP.INPCURVE_TYPE.PUMP3.ToString().ToLower();
					CurveType = CurveType.Replace(CurveType.Substring(0, 1), CurveType.Substring(0, 1).ToUpper());
					break;
				case Data.CURVE_TYPE.PUMP_TYPE4:
					CurveType = INP.INPCURVE_TYPE.PUMP4.ToString().ToLower();
					CurveType = CurveType.Replace(CurveType.Substring(0, 1), CurveType.Substring(0, 1).ToUpper());
					break;
				case Data.CURVE_TYPE.OUTLET_RATING:
					CurveType = INP.INPCURVE_TYPE.RATING.ToString().ToLower();
					CurveType = CurveType.Replace(CurveType.Substring(0, 1), CurveType.Substring(0, 1).ToUpper());
					break;
				case Data.CURVE_TYPE.STORAGE:
					CurveType = INP.INPCURVE_TYPE.STORAGE.ToString().ToLower();
					CurveType = CurveType.Replace(CurveType.Substring(0, 1), CurveType.Substring(0, 1).ToUpper());
					break;
				case Data.CURVE_TYPE.CONTROL_SETTINGS:
					CurveType = INP.INPCURVE_TYPE.CONTROL.ToString().ToLower();
					CurveType = CurveType.Replace(CurveType.Substring(0, 1), CurveType.Substring(0, 1).ToUpper());
					break;
				default:
					// Any other type is cast through its integer value, so this branch depends on
					// the two enums sharing numeric values for these members.
					CurveType = ((INP.INPCURVE_TYPE)(int)CurrCurveType).ToString().ToLower();
					CurveType = CurveType.Replace(CurveType.Substring(0, 1), CurveType.Substring(0, 1).ToUpper());
					break;
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Writes the section only when TimeSeriesList has entries. Each point becomes a row of
		/// label, optional date, hour:minute time and value, and a blank line follows each series.
		/// </summary>
		private void WriteTimeseries(SSADocument CurrDoc, System.IO.StreamWriter InpStreamWriter)
		{
			string text = string.Empty;
			string text2 = ";;";
			System.Text.StringBuilder stringBuilder = null;
			int num = 0;
			double num2 = 0.0;
			System.TimeSpan timeSpan;
			string text3 = "{0, -18} {1,-10} {2,-10} {3,1}";
			string[] array = new string[4]
			{
				";;Name",
				"Date",
				"Time",
				"Value"
			};
			string[] array2 = new string[4]
			{
				";;Res_Name",
				"Res_Date",
				"Res_Time",
				"Res_Value"
			};
			try
			{
				if (CurrDoc.TimeSeriesList != null && CurrDoc.TimeSeriesList.Count() > 0)
				{
					stringBuilder = new System.Text.StringBuilder();
					WriteSectionTag(INP.INP_SECTIONS.TIMESERIES.ToString(), InpStreamWriter, text);
					switch (m_WritingMode)
					{
					case INP.WRITING_MODE.DEFAULT:
						stringBuilder.AppendFormat(text3, array);
						stringBuilder.AppendLine();
						break;
					case INP.WRITING_MODE.INPUT_DETAIL:
						stringBuilder.AppendFormat(text3, array2);
						stringBuilder.AppendLine();
						break;
					}
					text2 = text2.PadRight(stringBuilder.Length, '-');
					stringBuilder.Append(text2);
					stringBuilder.AppendLine();
					foreach (Data.Others.TimeSeries timeSeries in CurrDoc.TimeSeriesList)
					{
						if (timeSeries.Description.Length > 0)
						{
							// Description lines become ";" comments in the same way as for curves.
							stringBuilder.Append(";" + timeSeries.Description.Replace("\n", "\n;"));
							stringBuilder.AppendLine();
						}
						for (num = 0; num < timeSeries.Data.Count(); num++)
						{
							stringBuilder.AppendFormat("  {0, -16}", ((SOLLETRO.Data.SOLLETROObject)timeSeries).Label);
							// A null Date gives DateTime.MinValue through GetValueOrDefault, which
							// equals 01/01/0001. So a missing date and the minimum date both leave
							// the date column blank. The parse string reads the same in either
							// day/month order.
							if (!timeSeries.Data[num].Date.GetValueOrDefault().Equals(System.Convert.ToDateTime("01/01/0001", m_Provider)))
							{
								// The date is formatted with m_Provider as month/day/year, for
								// example 03/15/2020.
								stringBuilder.AppendFormat(" {0, -10}", timeSeries.Data[num].Date.Value.ToString("MM/dd/yyyy", m_Provider));
							}
							else
							{
								stringBuilder.AppendFormat(" {0, -10}", string.Empty);
							}
							// Time is a TimeSpan and is written as whole hours plus minutes taken
							// from the fractional hours.
							num2 = timeSeries.Data[num].Time.TotalHours;
							// The split depends on the current culture writing the double with a
							// "." separator.
							if (num2.ToString().Contains('.'))
							{
								string[] array3 = num2.ToString().Split('.');
								if (array3[1].Length > 2)
								{
									// The fractional digits are read back as a fraction of an
									// hour. For 1.5 hours the parts are "1" and "5", "0.5" hours
									// gives 30 minutes, and the field is "1:30".
									timeSpan = System.TimeSpan.FromHours(System.Convert.ToDouble("0." + array3[1]));
								}
								else
								{
									timeSpan = System.TimeSpan.FromHours(System.Convert.ToDouble("0." + array3[1]));
								}
								// The hour part in this branch is not zero-padded, while whole
								// hours below are. 2.25 hours gives "2:15".
								stringBuilder.AppendFormat(" {0, -10}", array3[0].ToString() + ":" + timeSpan.Minutes.ToString("00"));
							}
							else
							{
								// A whole number of hours is padded to two digits, so 7 hours
								// gives "07:00".
								stringBuilder.AppendFormat(" {0, -10}", num2.ToString("00") + ":00");
							}
							stringBuilder.AppendFormat(" {0, -10}", System.Convert.ToString(timeSeries.Data[num].Value));
							stringBuilder.AppendLine();
						}
						// The empty line separates one series from the next. The following Append
						// adds nothing.
						stringBuilder.AppendLine();
						stringBuilder.Append(string.Empty);
					}
					InpStreamWriter.WriteLine(stringBuilder);
					InpStreamWriter.WriteLine(string.Empty);
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Writes the section only when the document has patterns. Each pattern gets a row with
		/// label, type and up to six multipliers, and continuation rows repeat the label with a
		/// blank type column.
		/// </summary>
		private void WritePatterns(SSADocument CurrDoc, System.IO.StreamWriter InpStreamWriter)
		{
			string text = string.Empty;
			string text2 = ";;";
			System.Text.StringBuilder stringBuilder = null;
			int num2 = 0;
			string text3 = "{0, -18} {1,-10} {2,-10}";
			string[] array = new string[3]
			{
				";;Name",
				"Type",
				"Multipliers"
			};
			string[] array2 = new string[3]
			{
				";;Res_Name",
				"Res_Type",
				"Res_Multipliers"
			};
			try
			{
				if (CurrDoc.Patterns != null && CurrDoc.Patterns.Count() > 0)
				{
					stringBuilder = new System.Text.StringBuilder();
					WriteSectionTag(INP.INP_SECTIONS.PATTERNS.ToString(), InpStreamWriter, text);
					switch (m_WritingMode)
					{
					case INP.WRITING_MODE.DEFAULT:
						stringBuilder.AppendFormat(text3, array);
						stringBuilder.AppendLine();
						break;
					case INP.WRITING_MODE.INPUT_DETAIL:
						stringBuilder.AppendFormat(text3, array2);
						stringBuilder.AppendLine();
						break;
					}
					text2 = text2.PadRight(stringBuilder.Length, '-');
					stringBuilder.Append(text2);
					stringBuilder.AppendLine();
					foreach (Data.Others.Pattern pattern in CurrDoc.Patterns)
					{
						if (pattern.Description.Length > 0)
						{
							stringBuilder.Append(";" + pattern.Description.Replace("\n", "\n;"));
							stringBuilder.AppendLine();
						}
						stringBuilder.AppendFormat("  {0, -16}", ((SOLLETRO.Data.SOLLETROObject)pattern).Label.Replace("ï¿½", " "));
						// The type column is the enum member name of pattern.Type.
						stringBuilder.AppendFormat(" {0, -10}", pattern.Type.ToString());
						// num2 counts from 1, so num2 % 6 marks every sixth multiplier written.
						for (num2 = 1; num2 <= pattern.MultiplierData.Count(); num2++)
						{
							stringBuilder.AppendFormat(" {0, -10}", System.Convert.ToString(pattern.MultiplierData[num2 - 1]));
							// A row breaks after each sixth multiplier unless it was the last one.
							// Twenty-four multipliers give four rows of six, with breaks after the
							// 6th, 12th and 18th.
							if (num2 != 1 && num2 % 6 == 0 && num2 != pattern.MultiplierData.Count())
							{
								stringBuilder.AppendLine();
								// Continuation rows use the raw label, without the character
								// replacement applied to the first row.
								stringBuilder.AppendFormat("  {0, -16}", ((SOLLETRO.Data.SOLLETROObject)pattern).Label);
								stringBuilder.AppendFormat(" {0, -10}", string.Empty);
							}
						}
						// Ends the last multiplier row, then adds an empty line after the pattern.
						stringBuilder.AppendLine(string.Empty);
						stringBuilder.AppendLine();
					}
					InpStreamWriter.WriteLine(stringBuilder);
					InpStreamWriter.WriteLine(string.Empty);
				}
			}
			catch
			{
				throw;
			}
		}
	}
}
