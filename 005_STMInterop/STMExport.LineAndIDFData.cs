/*
 * Writes two parts of an STM text file: one block of labelled fields per link, and the IDF curve
 * section. A link block is built in a StringBuilder from three sources: the link's stored defaults
 * from GetCurrentLinkDefVal, its numbered entry in m_ListLinkInfo, and per-link geometric and
 * hydraulic getters. The block is then written in one call. WriteIDFData first runs UpdateIDFData,
 * which copies the document's BDE, polynomial and table dictionaries into the Updated* fields,
 * fills the keys 1, 2, 3, 5, 10, 25, 50 and 100 with zeros where absent, and sorts them.
 * WriteIDFData then emits comma-separated rows from those fields. Each method traces its progress
 * to m_STMLogWriter with begin and end lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.XMLMapping;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.STMInterop
{
	public partial class STMExport
	{
		#region private methods

		#region BDE, Poly, IDF and other writing methods for STM file
		//This method writes link data into STM file.
		//Example Code for STM link data:
		//			"Line No. = ",3
		//				"Line ID = ",""
		//				"Downstream Line No. = ",1
		//				"X,Y Coord Dn = ",648.19,677.89
		//				"X,Y Coord Up = ",1120.3,721.62
		//				"Deflection Angle = ",0
		//				"Bearing = ",77.8253
		//				"Known Q = ",0
		//				"Sub Drainage Area 1 = ",0.016978
		//				"Sub Drainage Area 2 = ",0
		//				"Sub Drainage Area 3 = ",0
		//				"Drainage Area = ",0.03255
		//				"Runoff Coeff. = ",0.7668
		//				"Inlet Time = ",12.23
		//				"Line Length = ",471.9
		//				"Invert Elev Dn = ",1125.7
		//				"Line Slope = ",0.009324
		//				"Invert Elev Up = ",1130
		//				"Rise = ",1.5417
		//				"Span = ",1.5417
		//				"No. Barrels = ",1
		//				"N-Value = ",0.013
		//				"Line Type = ",""
		//				"Line Part ID = ",""
		//				"Line Part Description = ",""
		//				"Junction Loss Coeff = ",0.5
		//				"Ground / Rim Elev Dn = ",1134.5
		//				"Ground / Rim Elev Up = ",1138.42
		//				"Junction Type = ",
		//				"Junction Part ID = ",""
		//				"Junction Part Description = ",""
		//				"User def. Sta = ",15
		//				"user-d"
		//				0,0,0
		//				0
		//				0
		//				"HGL Down = ",0
		//				"HGL Up = ",0
		//				"HGL Junct = ",0
		//				"EGL Down = ",0
		//				"EGL Up = ",0
		//				"EGL Junct = ",0
		//				"Velocity Down = ",0
		//				"Velocity Up = ",0
		//				"Inlet Node No. = ",0
		//				"---------------------------------------"
		private void WriteLinkData(StreamWriter STMStreamWriter, Entity Link, int DownstreamLinkNum)
		{
			m_STMLogWriter.WriteLine("WriteLinkData begin");

			// The default lookup and the begin log line sit outside the try, so a failure in
			// GetCurrentLinkDefVal goes to the caller rather than to the message box. linkData
			// supplies several printed fields directly: Bearing, Known Q, the sub drainage areas,
			// junction loss, user station, grate opening area, structure shape and, before
			// analysis, the HGL, EGL and velocity figures. All other fields are computed per link
			// by getters.
			LinkData linkData = GetCurrentLinkDefVal(Link.Label);

			try
			{
				// The whole block is assembled in memory and written with a single WriteLine at
				// the end. An exception anywhere inside the try therefore leaves nothing from this
				// link in the STM file, and the end log line is skipped.
				StringBuilder textLine = new StringBuilder();
				// The link is matched by Label against m_ListLinkInfo, and that entry's LinkNo
				// becomes the printed Line No. GetDownstreamLinkNum returns LinkNo from the same
				// list, so its result for a link's upstream neighbour equals the number printed
				// here.
				var currLink = m_ListLinkInfo.FirstOrDefault(p => p.ObjLink.Label == Link.Label);
				textLine.Append(string.Format("\"Line No. = \",{0}", currLink.LinkNo));
				textLine.AppendLine();
				// An empty stored LinkID falls back to the entity label. Values placed inside
				// quoted fields have double quotes stripped, because an embedded quote would close
				// the field early. For example, an ID of 12"A is written as "12A".
				if (linkData.LinkID == string.Empty) {
					textLine.Append(string.Format("\"Line ID = \",\"{0}\"", Link.Label));
				}
				else {
					textLine.Append(string.Format("\"Line ID = \",\"{0}\"", linkData.LinkID.Replace("\"", "")));
				}
				textLine.AppendLine();
				//To find the downstream LinkNum.
				textLine.Append(string.Format("\"Downstream Line No. = \",{0}", DownstreamLinkNum));
				textLine.AppendLine();
				// Both end coordinates are inserted as GetLinkCoordianteString returns them,
				// without the four-place rounding applied to most numeric fields below.
				textLine.Append(string.Format("\"X,Y Coord Dn = \",{0}", GetLinkCoordianteString(Link, NodePOS.DOWN)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"X,Y Coord Up = \",{0}", GetLinkCoordianteString(Link, NodePOS.UP)));
				textLine.AppendLine();
				// The angle is measured against the link found by GetDownstreamLink, the same
				// lookup GetDownstreamLinkNum uses to produce its number.
				textLine.Append(string.Format("\"Deflection Angle = \",{0}", GetDeflectionAngle(Link, GetDownstreamLink(Link))));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Bearing = \",{0}", linkData.Bearing));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Known Q = \",{0}", linkData.KnownQ));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Sub Drainage Area 1 = \",{0}", linkData.SubDrainageArea1));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Sub Drainage Area 2 = \",{0}", linkData.SubDrainageArea2));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Sub Drainage Area 3 = \",{0}", linkData.SubDrainageArea3));
				textLine.AppendLine();
				// Most computed quantities are rounded to four decimal places; for example, a
				// drainage area of 0.032549 is printed as 0.0325. Gutter Width further down is the
				// one value rounded to two places.
				textLine.Append(string.Format("\"Drainage Area = \",{0}", Math.Round(GetTotalDrainageArea(Link), 4)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Runoff Coeff. = \",{0}", Math.Round(GetRunoffCoeff(Link), 4)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Inlet Time = \",{0}", Math.Round(GetMaxTOC(Link), 4)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Line Length = \",{0}", Math.Round(GetLinkLength(Link), 4)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Invert Elev Dn = \",{0}", Math.Round(GetInvertElevation(Link, NodePOS.DOWN), 4)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Line Slope = \",{0}", Math.Round(GetSlope(Link), 4)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Invert Elev Up = \",{0}", Math.Round(GetInvertElevation(Link, NodePOS.UP), 4)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Rise = \",{0}", Math.Round(GetRise(Link), 4)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Span = \",{0}", Math.Round(GetSpan(Link), 4)));
				textLine.AppendLine();
				// The barrel count is printed unrounded.
				textLine.Append(string.Format("\"No. Barrels = \",{0}", GetNoOfBarrels(Link)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"N-Value = \",{0}", Math.Round(GetManningsRoughness(Link), 4)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Line Type = \",\"{0}\"", GetLineType(Link).Replace("\"", "")));
				textLine.AppendLine();
				// GetLinePartID is called once for the test and again for the value. When it
				// returns null, both the part ID and the description are written as empty quoted
				// strings, so the block keeps the same number of lines either way.
				if (GetLinePartID(Link) != null)
				{
					textLine.Append(string.Format("\"Line Part ID = \",\"{0}\"", GetLinePartID(Link)));
					textLine.AppendLine();
					textLine.Append(string.Format("\"Line Part Description = \",\"{0}\"", GetLineDescription(Link)));
					textLine.AppendLine();
				}
				else
				{
					textLine.Append(string.Format("\"Line Part ID = \",\"{0}\"", string.Empty));
					textLine.AppendLine();
					textLine.Append(string.Format("\"Line Part Description = \",\"{0}\"", string.Empty));
					textLine.AppendLine();
				}
				textLine.Append(string.Format("\"Junction Loss Coeff = \",{0}", linkData.JunctionLossCoieff));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Ground / Rim Elev Dn = \",{0}", Math.Round(GetRimElevation(Link, NodePOS.DOWN), 4)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Ground / Rim Elev Up = \",{0}", Math.Round(GetRimElevation(Link, NodePOS.UP), 4)));
				textLine.AppendLine();
				// Junction Type is written bare, with no surrounding quotes, unlike the part ID
				// and description fields that follow it.
				textLine.Append(string.Format("\"Junction Type = \",{0}", GetJunctionType(Link)));
				textLine.AppendLine();
				// Same null rule as the line part: a null junction GUID writes empty quoted ID and
				// description lines, so the block's line count does not change.
				if (GetJunctionGUID(Link) != null)
				{
					textLine.Append(string.Format("\"Junction Part ID = \",\"{0}\"", GetJunctionGUID(Link)));
					textLine.AppendLine();
					textLine.Append(string.Format("\"Junction Part Description = \",\"{0}\"", GetJunctionDescription(Link)));
					textLine.AppendLine();
				}
				else
				{
					textLine.Append(string.Format("\"Junction Part ID = \",\"{0}\"", string.Empty));
					textLine.AppendLine();
					textLine.Append(string.Format("\"Junction Part Description = \",\"{0}\"", string.Empty));
					textLine.AppendLine();
				}
				textLine.Append(string.Format("\"User def. Sta = \",{0}", linkData.UserDefinedSta));
				textLine.AppendLine();
				// The TOC method name is written as an unlabelled quoted line. WriteTOCData then
				// appends its own lines to the same builder, filling the unlabelled lines that sit
				// between User def. Sta and the HGL fields in the sample layout.
				textLine.Append(string.Format("\"{0}\"", GetTOCMethod(Link).Replace("\"", "")));
				textLine.AppendLine();
				WriteTOCData(Link, textLine);

				// IsAnalysisPerformed selects the source of the eight HGL, EGL and velocity lines:
				// the stored linkData values before analysis, and values computed from the link
				// afterwards.
				if (!m_SSADoc.IsAnalysisPerformed)
				{//Before analysis is done.
					textLine.Append(string.Format("\"HGL Down = \",{0}", linkData.HGLDown));
					textLine.AppendLine();
					textLine.Append(string.Format("\"HGL Up = \",{0}", linkData.HGLUp));
					textLine.AppendLine();
					textLine.Append(string.Format("\"HGL Junct = \",{0}", linkData.HGLJunct));
					textLine.AppendLine();
					textLine.Append(string.Format("\"EGL Down = \",{0}", linkData.EGLDown));
					textLine.AppendLine();
					textLine.Append(string.Format("\"EGL Up = \",{0}", linkData.EGLUp));
					textLine.AppendLine();
					textLine.Append(string.Format("\"EGL Junct = \",{0}", linkData.EGLJunct));
					textLine.AppendLine();
					textLine.Append(string.Format("\"Velocity Down = \",{0}", linkData.VelocityDown));
					textLine.AppendLine();
					textLine.Append(string.Format("\"Velocity Up = \",{0}", linkData.VelocityUp));
					textLine.AppendLine();
				}
				else
				{//After analysis is performed.
					textLine.Append(string.Format("\"HGL Down = \",{0}", Math.Round(GetHGL(Link, NodePOS.DOWN), 4)));
					textLine.AppendLine();
					textLine.Append(string.Format("\"HGL Up = \",{0}", Math.Round(GetHGL(Link, NodePOS.UP), 4)));
					textLine.AppendLine();
					// HGL Junct is filled from the upstream HGL, and EGL Junct below from the
					// upstream EGL, so each of these pairs prints the same number.
					textLine.Append(string.Format("\"HGL Junct = \",{0}", Math.Round(GetHGL(Link, NodePOS.UP), 4)));
					textLine.AppendLine();
					textLine.Append(string.Format("\"EGL Down = \",{0}", Math.Round(GetEGL(Link, NodePOS.DOWN), 4)));
					textLine.AppendLine();
					textLine.Append(string.Format("\"EGL Up = \",{0}", Math.Round(GetEGL(Link, NodePOS.UP), 4)));
					textLine.AppendLine();
					textLine.Append(string.Format("\"EGL Junct = \",{0}", Math.Round(GetEGL(Link, NodePOS.UP), 4)));
					textLine.AppendLine();
					// Both velocity lines come from GetVelocity(Link) with no end position, so
					// Velocity Down and Velocity Up carry one value.
					textLine.Append(string.Format("\"Velocity Down = \",{0}", Math.Round(GetVelocity(Link), 4)));
					textLine.AppendLine();
					textLine.Append(string.Format("\"Velocity Up = \",{0}", Math.Round(GetVelocity(Link), 4)));
					textLine.AppendLine();
				}
				// The inlet and structure fields are written whatever the analysis state. Each
				// comes from a per-link getter, except Grate Opening Area and Structure Shape,
				// which come from linkData.
				textLine.Append(string.Format("\"Downstream Inlet No. = \",{0}", GetDownstreamInletNum(Link)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Inlet Length = \",{0}", Math.Round(GetInletLength(Link), 4)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Inlet throat height = \",{0}", Math.Round(GetInletThroatHeight(Link), 4)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Grate Opening Area = \",{0}", linkData.GrateOpeningArea));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Grate Width = \",{0}", Math.Round(GetGrateWidth(Link), 4)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Grate Length = \",{0}", Math.Round(GetGrateLength(Link), 4)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Known Capacity = \",{0}", Math.Round(GetKnownCapacity(Link), 4)));
				textLine.AppendLine();
				// Two decimal places here, where the neighbouring fields use four; for example,
				// 2.456 is printed as 2.46.
				textLine.Append(string.Format("\"Gutter Width = \",{0}", Math.Round(GetGutterWidth(Link), 2)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Gutter Slope = \",{0}", Math.Round(GetGutterSlope(Link), 4)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Inlet Cross Slope Sw = \",{0}", Math.Round(GetInletCrossSlopeSW(Link), 4)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Inlet Cross Slope Sx = \",{0}", Math.Round(GetInletCrossSlopeSX(Link), 4)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Inlet Sag = \",{0}", GetInletSag(Link)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Inlet ID = \",\"{0}\"", GetInletID(Link)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Local Inlet Depression = \",{0}", Math.Round(GetInletDepression(Link), 4)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Gutter N-Value = \",{0}", Math.Round(GetGutterNVal(Link), 4)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Structure Shape = \",\"{0}\"", linkData.StructShape.Replace("\"", "")));
				textLine.AppendLine();
				// Structure length and width are printed unrounded, as the getters return them.
				textLine.Append(string.Format("\"Structure Length = \",{0}", GetStructureLength(Link)));
				textLine.AppendLine();
				textLine.Append(string.Format("\"Structure Width = \",{0}", GetStructureWidth(Link)));
				textLine.AppendLine();
				// The dashed line closes the block. WriteLine then emits the accumulated text plus
				// one line break, so the next block begins on a fresh line.
				textLine.Append(string.Format("\"---------------------------------------\""));
				STMStreamWriter.WriteLine(textLine);
				m_STMLogWriter.WriteLine("WriteLinkData end");
			}
			catch (Exception excep)
			{
				// The error is shown in a dialog and not rethrown, so the method returns normally
				// with this link's block absent from the file.
				MessageBox.Show(excep.Message);
			}
		}

		/// <summary>
		/// Updates IDF related data for exporting
		/// </summary>
		private void UpdateIDFData()
		{
			// Each field gets a new dictionary copied from the document's IDFCurveData. Keys added
			// below go only into these copies, and the document's own dictionaries keep their
			// original key sets.
			UpdatedBDEData = new Dictionary<int, BDE_VALUES>(m_SSADoc.IDFCurveData.BDEData);
			UpdatedPolyData = new Dictionary<int, POLY_VALUES>(m_SSADoc.IDFCurveData.PolynomialData);
			UpdatedIDFData = new Dictionary<int, List<double>>(m_SSADoc.IDFCurveData.IDFCurveData);

			m_STMLogWriter.WriteLine("UpdateIDFData begin");

			// Each of the eight keys 1, 2, 3, 5, 10, 25, 50 and 100 that is absent receives an
			// all-zero B, D, E entry. Keys already present keep their values, and any other keys
			// are carried over unchanged.
			if (!UpdatedBDEData.ContainsKey(1))
			{
				BDE_VALUES tempBde = new BDE_VALUES();
				tempBde.B_Value = 0;
				tempBde.D_Value = 0;
				tempBde.E_Value = 0;
				UpdatedBDEData.Add(1, tempBde);
			}
			if (!UpdatedBDEData.ContainsKey(2))
			{
				BDE_VALUES tempBde = new BDE_VALUES();
				tempBde.B_Value = 0;
				tempBde.D_Value = 0;
				tempBde.E_Value = 0;
				UpdatedBDEData.Add(2, tempBde);
			}
			if (!UpdatedBDEData.ContainsKey(3))
			{
				BDE_VALUES tempBde = new BDE_VALUES();
				tempBde.B_Value = 0;
				tempBde.D_Value = 0;
				tempBde.E_Value = 0;
				UpdatedBDEData.Add(3, tempBde);
			}
			if (!UpdatedBDEData.ContainsKey(5))
			{
				BDE_VALUES tempBde = new BDE_VALUES();
				tempBde.B_Value = 0;
				tempBde.D_Value = 0;
				tempBde.E_Value = 0;
				UpdatedBDEData.Add(5, tempBde);
			}
			if (!UpdatedBDEData.ContainsKey(10))
			{
				BDE_VALUES tempBde = new BDE_VALUES();
				tempBde.B_Value = 0;
				tempBde.D_Value = 0;
				tempBde.E_Value = 0;
				UpdatedBDEData.Add(10, tempBde);
			}
			if (!UpdatedBDEData.ContainsKey(25))
			{
				BDE_VALUES tempBde = new BDE_VALUES();
				tempBde.B_Value = 0;
				tempBde.D_Value = 0;
				tempBde.E_Value = 0;
				UpdatedBDEData.Add(25, tempBde);
			}
			if (!UpdatedBDEData.ContainsKey(50))
			{
				BDE_VALUES tempBde = new BDE_VALUES();
				tempBde.B_Value = 0;
				tempBde.D_Value = 0;
				tempBde.E_Value = 0;
				UpdatedBDEData.Add(50, tempBde);
			}
			if (!UpdatedBDEData.ContainsKey(100))
			{
				BDE_VALUES tempBde = new BDE_VALUES();
				tempBde.B_Value = 0;
				tempBde.D_Value = 0;
				tempBde.E_Value = 0;
				UpdatedBDEData.Add(100, tempBde);
			}

			// The polynomial copy is completed the same way: every missing one of the eight keys
			// gets an entry with A, B, C and D all zero.
			if (!UpdatedPolyData.ContainsKey(1))
			{
				POLY_VALUES polyData = new POLY_VALUES();
				polyData.A_Value = 0;
				polyData.B_Value = 0;
				polyData.C_Value = 0;
				polyData.D_Value = 0;
				UpdatedPolyData.Add(1, polyData);
			}
			if (!UpdatedPolyData.ContainsKey(2))
			{
				POLY_VALUES polyData = new POLY_VALUES();
				polyData.A_Value = 0;
				polyData.B_Value = 0;
				polyData.C_Value = 0;
				polyData.D_Value = 0;
				UpdatedPolyData.Add(2, polyData);
			}
			if (!UpdatedPolyData.ContainsKey(3))
			{
				POLY_VALUES polyData = new POLY_VALUES();
				polyData.A_Value = 0;
				polyData.B_Value = 0;
				polyData.C_Value = 0;
				polyData.D_Value = 0;
				UpdatedPolyData.Add(3, polyData);
			}
			if (!UpdatedPolyData.ContainsKey(5))
			{
				POLY_VALUES polyData = new POLY_VALUES();
				polyData.A_Value = 0;
				polyData.B_Value = 0;
				polyData.C_Value = 0;
				polyData.D_Value = 0;
				UpdatedPolyData.Add(5, polyData);
			}
			if (!UpdatedPolyData.ContainsKey(10))
			{
				POLY_VALUES polyData = new POLY_VALUES();
				polyData.A_Value = 0;
				polyData.B_Value = 0;
				polyData.C_Value = 0;
				polyData.D_Value = 0;
				UpdatedPolyData.Add(10, polyData);
			}
			if (!UpdatedPolyData.ContainsKey(25))
			{
				POLY_VALUES polyData = new POLY_VALUES();
				polyData.A_Value = 0;
				polyData.B_Value = 0;
				polyData.C_Value = 0;
				polyData.D_Value = 0;
				UpdatedPolyData.Add(25, polyData);
			}
			if (!UpdatedPolyData.ContainsKey(50))
			{
				POLY_VALUES polyData = new POLY_VALUES();
				polyData.A_Value = 0;
				polyData.B_Value = 0;
				polyData.C_Value = 0;
				polyData.D_Value = 0;
				UpdatedPolyData.Add(50, polyData);
			}
			if (!UpdatedPolyData.ContainsKey(100))
			{
				POLY_VALUES polyData = new POLY_VALUES();
				polyData.A_Value = 0;
				polyData.B_Value = 0;
				polyData.C_Value = 0;
				polyData.D_Value = 0;
				UpdatedPolyData.Add(100, polyData);
			}

			// A missing table row becomes a list of four zeros, which WriteIDFData later prints as
			// 0,0,0,0 on that key's line.
			if (!UpdatedIDFData.ContainsKey(1))
			{
				List<double> idfData = new List<double>() { 0, 0, 0, 0 };
				UpdatedIDFData.Add(1, idfData);
			}
			if (!UpdatedIDFData.ContainsKey(2))
			{
				List<double> idfData = new List<double>() { 0, 0, 0, 0 };
				UpdatedIDFData.Add(2, idfData);
			}
			if (!UpdatedIDFData.ContainsKey(3))
			{
				List<double> idfData = new List<double>() { 0, 0, 0, 0 };
				UpdatedIDFData.Add(3, idfData);
			}
			if (!UpdatedIDFData.ContainsKey(5))
			{
				List<double> idfData = new List<double>() { 0, 0, 0, 0 };
				UpdatedIDFData.Add(5, idfData);
			}
			if (!UpdatedIDFData.ContainsKey(10))
			{
				List<double> idfData = new List<double>() { 0, 0, 0, 0 };
				UpdatedIDFData.Add(10, idfData);
			}
			if (!UpdatedIDFData.ContainsKey(25))
			{
				List<double> idfData = new List<double>() { 0, 0, 0, 0 };
				UpdatedIDFData.Add(25, idfData);
			}
			if (!UpdatedIDFData.ContainsKey(50))
			{
				List<double> idfData = new List<double>() { 0, 0, 0, 0 };
				UpdatedIDFData.Add(50, idfData);
			}
			if (!UpdatedIDFData.ContainsKey(100))
			{
				List<double> idfData = new List<double>() { 0, 0, 0, 0 };
				UpdatedIDFData.Add(100, idfData);
			}
			// Each dictionary is rebuilt from its key-sorted sequence, so WriteIDFData enumerates
			// the keys in ascending order whatever order the document held them in. For example,
			// document BDE keys {10, 2} come out as 1, 2, 3, 5, 10, 25, 50, 100, with zeros
			// everywhere except at 2 and 10.
			UpdatedBDEData = UpdatedBDEData.OrderBy(p => p.Key).ToDictionary(p => p.Key, p => p.Value);
			UpdatedPolyData = UpdatedPolyData.OrderBy(p => p.Key).ToDictionary(p => p.Key, p => p.Value);
			UpdatedIDFData = UpdatedIDFData.OrderBy(p => p.Key).ToDictionary(p => p.Key, p => p.Value);
			m_STMLogWriter.WriteLine("UpdateIDFData end");

		}

		//This method writes IDF data into STM file.
		//Example Code for STM IDF curve data:
		//		0	//The flag
		//		"IDF Curves"	//Header
		//		"Poly"		//Type of IDF curve- poly/FHA
		//
		//		Poly IDF		//Poly Data
		//		0.0000,0,0,0,0,0,0,0	//A value
		//		103.856,0,0,0,0,0,0,0	//B value
		//		80.46,0,0,0,0,0,0,0	//C value
		//		27.715,0,0,0,0,0,0,0	//D value
		//
		//		0.000,0,0,0,0,0,0,0	//The radio button selection flag
		//		11.027,0,0,0,0,0	//The IDF Table data, must be able to handle multiple rows
		//		"IDF.STM",0	//Name of the IDF file
		//		#FALSE#,"",""
		//		1,0,1,0
		//		#FALSE#,"",""
		//		"Number of Parcel lines = ",0
		//		"Number of Parcel circles = ",0
		//		1,0,1,0
		//		#FALSE#,"",""
		//		"",""
		//		"",""
		//		"",""
		//		"",""
		//		"",""
		private void WriteIDFData(StreamWriter STMStreamWriter)
		{
			m_STMLogWriter.WriteLine("WriteIDFData begin");

			StringBuilder textLine = new StringBuilder();
			// The section opens with a 0 flag line and the header. The type line reads Poly only
			// for IDEQUA2 and FHA for every other curve type.
			textLine.Append("0");
			textLine.AppendLine();
			textLine.Append("\"IDF Curves\"");
			textLine.AppendLine();
			if (m_SSADoc.ProjectOptions.IDFCurveType == IDF_CURVE_TYPE.IDEQUA2) {
				textLine.Append("\"Poly\"");
			}
			else {
				textLine.Append("\"FHA\"");
			}

			textLine.AppendLine();

			//B series :
			UpdateIDFData();

			// UpdateIDFData has just run, so every dictionary holds at least the eight keys.
			// IDEDATA writes B, D and E rows from the BDE data plus an F row. Every other type,
			// IDEQUA2 included, writes A, B, C and D rows from the polynomial data.
			if (m_SSADoc.ProjectOptions.IDFCurveType == IDF_CURVE_TYPE.IDEDATA)
			{
				foreach (KeyValuePair<int, BDE_VALUES> TempKeyValuePair in UpdatedBDEData)
				{
					// The key test drops any extra keys the document holds. Because all eight keys
					// are guaranteed, each coefficient row has exactly eight values.
					if (TempKeyValuePair.Key == 1 || TempKeyValuePair.Key == 2 || TempKeyValuePair.Key == 3 || TempKeyValuePair.Key == 5
						|| TempKeyValuePair.Key == 10 || TempKeyValuePair.Key == 25 || TempKeyValuePair.Key == 50 || TempKeyValuePair.Key == 100)
					{
						double BValue = Convert.ToDouble(TempKeyValuePair.Value.B_Value);
						textLine.Append(BValue + ",");
					}
				}
				// Each value is appended with a trailing comma, and the final comma is removed
				// before the line break. For example, BDE values at keys 2 and 10 of 2.5 and 1.1
				// give the row 0,2.5,0,0,1.1,0,0,0.
				textLine.Remove(textLine.Length - 1, 1);
				textLine.AppendLine();
				//D series :
				foreach (KeyValuePair<int, BDE_VALUES> TempKeyValuePair in UpdatedBDEData)
				{
					if (TempKeyValuePair.Key == 1 || TempKeyValuePair.Key == 2 || TempKeyValuePair.Key == 3 || TempKeyValuePair.Key == 5
						|| TempKeyValuePair.Key == 10 || TempKeyValuePair.Key == 25 || TempKeyValuePair.Key == 50 || TempKeyValuePair.Key == 100)
					{
						double DValue = Convert.ToDouble(TempKeyValuePair.Value.D_Value);
						textLine.Append(DValue + ",");
					}
				}
				textLine.Remove(textLine.Length - 1, 1);
				textLine.AppendLine();
				//E series :
				foreach (KeyValuePair<int, BDE_VALUES> TempKeyValuePair in UpdatedBDEData)
				{
					if (TempKeyValuePair.Key == 1 || TempKeyValuePair.Key == 2 || TempKeyValuePair.Key == 3 || TempKeyValuePair.Key == 5
						|| TempKeyValuePair.Key == 10 || TempKeyValuePair.Key == 25 || TempKeyValuePair.Key == 50 || TempKeyValuePair.Key == 100)
					{
						double EValue = Convert.ToDouble(TempKeyValuePair.Value.E_Value);
						textLine.Append(EValue + ",");
					}
				}
				textLine.Remove(textLine.Length - 1, 1);
				textLine.AppendLine();
				//F series :
				foreach (KeyValuePair<int, BDE_VALUES> TempKeyValuePair in UpdatedBDEData)
				{
					if (TempKeyValuePair.Key == 1 || TempKeyValuePair.Key == 2 || TempKeyValuePair.Key == 3 || TempKeyValuePair.Key == 5
						|| TempKeyValuePair.Key == 10 || TempKeyValuePair.Key == 25 || TempKeyValuePair.Key == 50 || TempKeyValuePair.Key == 100)
					{
						// The F row has no source field, so it is always eight zeros.
						double FValue = 0;
						textLine.Append(FValue + ",");
					}
				}
				textLine.Remove(textLine.Length - 1, 1);
				textLine.AppendLine();
			}
			else
			{
				//this is Polynomial type:
				//A series

				foreach (KeyValuePair<int, POLY_VALUES> TempKeyValuePair in UpdatedPolyData)
				{
					if (TempKeyValuePair.Key == 1 || TempKeyValuePair.Key == 2 || TempKeyValuePair.Key == 3 || TempKeyValuePair.Key == 5
						|| TempKeyValuePair.Key == 10 || TempKeyValuePair.Key == 25 || TempKeyValuePair.Key == 50 || TempKeyValuePair.Key == 100)
					{
						double AValue = Convert.ToDouble(TempKeyValuePair.Value.A_Value);
						textLine.Append(AValue + ",");
					}
				}
				textLine.Remove(textLine.Length - 1, 1);
				textLine.AppendLine();

				//B series
				foreach (KeyValuePair<int, POLY_VALUES> TempKeyValuePair in UpdatedPolyData)
				{
					if (TempKeyValuePair.Key == 1 || TempKeyValuePair.Key == 2 || TempKeyValuePair.Key == 3 || TempKeyValuePair.Key == 5
						|| TempKeyValuePair.Key == 10 || TempKeyValuePair.Key == 25 || TempKeyValuePair.Key == 50 || TempKeyValuePair.Key == 100)
					{
						double BValue = Convert.ToDouble(TempKeyValuePair.Value.B_Value);
						textLine.Append(BValue + ",");
					}
				}
				textLine.Remove(textLine.Length - 1, 1);
				textLine.AppendLine();

				//C series
				foreach (KeyValuePair<int, POLY_VALUES> TempKeyValuePair in UpdatedPolyData)
				{
					if (TempKeyValuePair.Key == 1 || TempKeyValuePair.Key == 2 || TempKeyValuePair.Key == 3 || TempKeyValuePair.Key == 5
						|| TempKeyValuePair.Key == 10 || TempKeyValuePair.Key == 25 || TempKeyValuePair.Key == 50 || TempKeyValuePair.Key == 100)
					{
						double CValue = Convert.ToDouble(TempKeyValuePair.Value.C_Value);
						textLine.Append(CValue + ",");
					}
				}
				textLine.Remove(textLine.Length - 1, 1);
				textLine.AppendLine();

				//D series
				foreach (KeyValuePair<int, POLY_VALUES> TempKeyValuePair in UpdatedPolyData)
				{
					if (TempKeyValuePair.Key == 1 || TempKeyValuePair.Key == 2 || TempKeyValuePair.Key == 3 || TempKeyValuePair.Key == 5
						|| TempKeyValuePair.Key == 10 || TempKeyValuePair.Key == 25 || TempKeyValuePair.Key == 50 || TempKeyValuePair.Key == 100)
					{
						double DValue = Convert.ToDouble(TempKeyValuePair.Value.D_Value);
						textLine.Append(DValue + ",");
					}
				}
				textLine.Remove(textLine.Length - 1, 1);
				textLine.AppendLine();
			}

			//IDF curve data values:
			foreach (KeyValuePair<int, List<double>> TempKeyValPair in UpdatedIDFData)
			{
				if (TempKeyValPair.Key == 1 || TempKeyValPair.Key == 2 || TempKeyValPair.Key == 3 || TempKeyValPair.Key == 5
					|| TempKeyValPair.Key == 10 || TempKeyValPair.Key == 25 || TempKeyValPair.Key == 50 || TempKeyValPair.Key == 100)
				{
					foreach (double tempDouble in TempKeyValPair.Value)
					{
						double doubleVal = (double)tempDouble;
						textLine.Append(doubleVal + ",");
					}
				}
				textLine.Remove(textLine.Length - 1, 1);
				textLine.AppendLine();
			}
			// The file name is written exactly as m_CurrProjectData holds it, with no quotes added
			// here. The lines after it are fixed values written the same way on every call.
			textLine.Append(m_CurrProjectData.IDFFileName);
			textLine.AppendLine();
			textLine.Append("#FALSE#,\"\",\"\"");
			textLine.AppendLine();
			textLine.Append("1,0,1,0");
			textLine.AppendLine();
			textLine.Append("#FALSE#,\"\",\"\"");
			textLine.AppendLine();
			textLine.Append("\"Number of Parcel lines = \",0");
			textLine.AppendLine();
			textLine.Append("\"Number of Parcel circles = \",0");
			textLine.AppendLine();
			textLine.Append("1,0,1,0");
			// Write is used instead of WriteLine, and the last fixed line has no line break.
			// Whatever is written to the stream next therefore continues on that same line.
			STMStreamWriter.Write(textLine);
			m_STMLogWriter.WriteLine("WriteIDFData end");
		}
		#endregion

		#region other functions
		//To get downstreamlink number
		private int GetDownstreamLinkNum(Entity Link)
		{
			// The method returns 0 both for a null link and for a link with no downstream link.
			// Otherwise it returns the LinkNo of the downstream link's m_ListLinkInfo entry, the
			// same number WriteLinkData prints as that link's Line No. Every one of the three
			// return paths writes the end log line first.
			m_STMLogWriter.WriteLine("GetDownstreamLinkNum begin");

			LinkInfo currentLink = new LinkInfo();
			Entity DownstreamLink = null;
			if (Link == null)
			{
				m_STMLogWriter.WriteLine("GetDownstreamLinkNum end");
				return 0;
			}
			DownstreamLink = GetDownstreamLink(Link);
			if (DownstreamLink == null)
			{
				m_STMLogWriter.WriteLine("GetDownstreamLinkNum end");
				return 0;
			}
			// The lookup matches by Label, so if two links share a label, the first entry in list
			// order supplies the number.
			currentLink = m_ListLinkInfo.FirstOrDefault(p => p.ObjLink.Label == DownstreamLink.Label);
			m_STMLogWriter.WriteLine("GetDownstreamLinkNum end");
			return currentLink.LinkNo;
		}
		#endregion

		#endregion
	}
}
