/*
 * Reads a default STM text file into project settings, per-pipe link records and
 * network-to-first-link pairs, and supplies geometry and drainage-area helpers for links and
 * control nodes. ReadDefaultSTMData scans the file line by line and hands each "Line ID" block to
 * ReadLinkData. Both pull values out of quoted label lines through GetValue, and the results land
 * in m_CurrProjectData, m_CurrLinkDataList and m_ExistingNetworks. GetCurrentLinkDefVal later
 * searches m_CurrLinkDataList, so it finds only links stored by the most recent read.
 * GetDeflectionAngle builds on GetAngleDegrees and GetLinkCoordinate, and GetTotalDrainageArea
 * sums the subbasins in m_SSADoc that GetSubbasin matches by outlet handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

// SOLLETRO Support
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics;
using Autodesk.SOLLETRO.SSA.XMLMapping;
using Autodesk.SOLLETRO.Utils;
using Point3d = Autodesk.SOLLETRO.Point3d;

namespace Autodesk.SOLLETRO.SSA.STMInterop
{
    // attributes and fields are declared once, in STMExport.Networks.cs and STMExport.cs
    public partial class STMExport
    {

        #region Private Functions

        #region GetLinkCoordinate
        /// <summary>
        /// GetLinkCoordinate
        /// Function returns the co-ordinate of the Start or Ends of the links (Up Node / Downs Node)
        /// </summary>
        /// <param name="Link">PassesLinkHandle/ControlNode</param>
        /// <param name="CoordinatePosition">Paases Up or Bottom Position</param>
        /// <returns></returns>
        private Point3d GetLinkCoordinate(Entity Link, NodePOS CoordinatePosition)
        {
            // Resolves one end of a link or control node to that end node's insert point: UP
            // selects FromNode and any other NodePOS value selects ToNode. Every fallback returns
            // the origin (0,0,0): a null entity, a failed cast, a missing end node, or an entity
            // type other than LINK and CONTROL_NODE. A result at the origin can therefore mean
            // either a real node there or no node at all.
            m_STMLogWriter.WriteLine("GetLinkCoordinate begin");
            // Start of Line
            Point3d StartPoint = new Point3d(0, 0, 0);
            // A null entity returns the origin before EntityType is read, which would otherwise
            // throw.
            if (Link == null)
            {
                m_STMLogWriter.WriteLine("GetLinkCoordinate end");
                return StartPoint;
            }

            switch (Link.EntityType)
            {
                case ENTITY_TYPE.LINK:
                    // The as cast gives null when the object is not actually a Link even though
                    // EntityType says LINK, and that case also yields the origin.
                    Link CurrLink = Link as Link;
                    if (CurrLink == null)
                        {
                            m_STMLogWriter.WriteLine("GetLinkCoordinate end");
                            return StartPoint;
                        }
                    // Only NodePOS.UP picks the upstream FromNode; every other value goes to the
                    // else branch and reads ToNode.
                    if (CoordinatePosition == NodePOS.UP)
                    {
                        if (CurrLink.FromNode != null)
                        {
                            StartPoint = CurrLink.FromNode.InsertPoint;
                            m_STMLogWriter.WriteLine("GetLinkCoordinate end");
                            return StartPoint;
                        }
                    }
                    else
                    {
                        if (CurrLink.ToNode != null)
                        {
                            StartPoint = CurrLink.ToNode.InsertPoint;
                            m_STMLogWriter.WriteLine("GetLinkCoordinate end");
                            return StartPoint;
                        }
                    }
                    // Reached only when the chosen end node is null; the shared exit below then
                    // returns the origin.
                    break;

                case ENTITY_TYPE.CONTROL_NODE:
                    // Same resolution as for links, with FromNode and ToNode taken from the
                    // control node.
                    ControlNode CurrCNode = Link as ControlNode;
                    if (CurrCNode == null)
                        {
                            m_STMLogWriter.WriteLine("GetLinkCoordinate end");
                            return StartPoint;
                        }
                    if (CoordinatePosition == NodePOS.UP)
                    {
                        if (CurrCNode.FromNode != null)
                        {
                            StartPoint = CurrCNode.FromNode.InsertPoint;
                            m_STMLogWriter.WriteLine("GetLinkCoordinate end");
                            return StartPoint;
                        }
                    }
                    else
                    {
                        if (CurrCNode.ToNode != null)
                        {
                            StartPoint = CurrCNode.ToNode.InsertPoint;
                            m_STMLogWriter.WriteLine("GetLinkCoordinate end");
                            return StartPoint;
                        }
                    }
                    break;

                // Any other entity type has no from/to ends here and gets the origin.
                default:
                    break;
            }
            m_STMLogWriter.WriteLine("GetLinkCoordinate end");
            return StartPoint;
        }
        #endregion

        #region GetLinkCoordinateString
        /// <summary>
        /// GetLinkCoordianteString
        /// Function returns the co-ordinate of the Start or Ends of the links (Up Node / Downs Node)
        /// </summary>
        /// <param name="Link"></param>
        /// <param name="CoordinatePosition"></param>
        /// <returns></returns>
        private string GetLinkCoordianteString(Entity Link, NodePOS CoordinatePosition)
        {
            // Formats the chosen end point as "X,Y" with Z dropped, using string.Format and the
            // current culture. For example, an end node at (1250.5, 830, 12) gives "1250.5,830"
            // under a culture that uses a period for decimals, and a missing end gives "0,0".
            m_STMLogWriter.WriteLine("GetLinkCoordianteString begin");
            // Start of Line
            Point3d StartPoint = new Point3d(0, 0, 0);
            StartPoint = GetLinkCoordinate(Link, CoordinatePosition);
            m_STMLogWriter.WriteLine("GetLinkCoordianteString end");
            return string.Format("{0},{1}", StartPoint.XCoor, StartPoint.YCoor);
        }
        #endregion

        #region GetDeflectionAngle
        /// <summary>
        /// GetDeflectionAngle.
        /// Function returns the deflection angle between two links (EndAngle - StartAngle).
        /// </summary>
        /// <param name="FromLink"></param>
        /// <param name="ToLink"></param>
        /// <returns></returns>
        private int GetDeflectionAngle(Entity FromLink, Entity ToLink)
        {
            // Measures each link's direction from its downstream node toward its upstream node
            // with GetAngleDegrees and returns the second minus the first, rounded to a whole
            // degree. Both angles lie in the 0 to 360 range, so the difference can run from about
            // -360 to 360 and is not folded into any narrower range.
            m_STMLogWriter.WriteLine("GetDeflectionAngle begin");
            double StartAngle = 0.0;
            double EndAngle = 0.0;

            // GetLinkCoordinate falls back to the origin, so a link with a missing end is measured
            // against (0,0,0).
            StartAngle = GetAngleDegrees(
                GetLinkCoordinate(FromLink, NodePOS.DOWN),
                GetLinkCoordinate(FromLink, NodePOS.UP));
            EndAngle = GetAngleDegrees(
                GetLinkCoordinate(ToLink, NodePOS.DOWN),
                GetLinkCoordinate(ToLink, NodePOS.UP));

            m_STMLogWriter.WriteLine("GetDeflectionAngle end");
            // Example: FromLink with down node (0,0) and up node (10,0) measures about
            // 359.9999994, because GetAngleDegrees nudges the zero Y difference. ToLink with down
            // (0,0) and up (0,10) measures about 90.0000006, and the difference rounds to -270.
            // Math.Round rounds halves to even, and the whole-number result fits easily in a short
            // for Convert.ToInt16.
            return Convert.ToInt16(Math.Round(EndAngle - StartAngle));
        }
        #endregion

        #region GetAngleDegrees
        /// <summary>
        /// GetAngleDegrees
        /// Returns angle (0-360) between two co-ordinates.
        /// </summary>
        /// <param name="FromNodeInsertionPt"></param>
        /// <param name="TONodeInsertionPt"></param>
        /// <returns></returns>
        private double GetAngleDegrees(Point3d FromNodeInsertionPt, Point3d TONodeInsertionPt)
        {
            // Returns the direction of the segment from the first point to the second,
            // counter-clockwise from the positive X axis in degrees, ignoring Z. The acute angle
            // from atan(|dy|/|dx|) is mapped to a quadrant by comparing the two points. With the
            // first point at (0,0), a second point at (3,3) gives 45, (-3,3) gives 135, (-3,-3)
            // gives 225 and (3,-3) gives 315.
            m_STMLogWriter.WriteLine("GetAngleDegrees begin");
            double InclinationAngle = 0.0;
            double YDist = 0.0;
            double XDist = 0.0;
            // Working on a new Point3d means the nudges below change this local point, not the one
            // the caller passed in.
            FromNodeInsertionPt = new Point3d(FromNodeInsertionPt);

            // Coincident points have no direction and return 0.
            if ((FromNodeInsertionPt.XCoor == TONodeInsertionPt.XCoor) &&
                (FromNodeInsertionPt.YCoor == TONodeInsertionPt.YCoor))
            {
                m_STMLogWriter.WriteLine("GetAngleDegrees end");
                return 0.0;
            }

            YDist = Math.Abs(TONodeInsertionPt.YCoor - FromNodeInsertionPt.YCoor);
            // A zero Y difference is replaced by 1e-07 and the first point is raised by the same
            // amount, so the quadrant tests below see it above the second point. A segment along
            // positive X then comes out just under 360, and one along negative X just over 180.
            if (YDist == 0.0)
            {
                YDist = 1e-07;
                FromNodeInsertionPt.YCoor = FromNodeInsertionPt.YCoor + 1e-07;
            }

            XDist = Math.Abs(TONodeInsertionPt.XCoor - FromNodeInsertionPt.XCoor);
            // Likewise a zero X difference becomes 1e-07 with the first point shifted right, past
            // the second in X. Straight up then comes out just over 90 (180 minus almost 90), and
            // straight down just under 270 (180 plus almost 90).
            if (XDist == 0.0)
            {
                XDist = 1e-07;
                FromNodeInsertionPt.XCoor = FromNodeInsertionPt.XCoor + 1e-07;
            }

            // 57.29577951 is 180/π, converting the radian result of Math.Atan to degrees; the
            // 1e-07 substitutes above keep the divisor away from zero.
            InclinationAngle = Math.Atan(YDist / XDist) * 57.29577951;

            // When the second point is up and to the right of the first, no branch fires and the
            // acute angle stands as the first-quadrant result.
            if (FromNodeInsertionPt.XCoor > TONodeInsertionPt.XCoor &&
                FromNodeInsertionPt.YCoor < TONodeInsertionPt.YCoor)
            {
                InclinationAngle = 180.0 - InclinationAngle;
            }
            else if (FromNodeInsertionPt.XCoor > TONodeInsertionPt.XCoor &&
                FromNodeInsertionPt.YCoor > TONodeInsertionPt.YCoor)
            {
                InclinationAngle += 180.0;
            }
            else if (FromNodeInsertionPt.XCoor < TONodeInsertionPt.XCoor &&
                FromNodeInsertionPt.YCoor > TONodeInsertionPt.YCoor)
            {
                InclinationAngle = 360.0 - InclinationAngle;
            }

            m_STMLogWriter.WriteLine("GetAngleDegrees end");
            return InclinationAngle;
        }
        #endregion

        #region ReadDefaultSTMData
        /// <summary>
        /// ReadDefaultSTMData
        /// Reads default project file and STM info from default.stm
        /// </summary>
        /// <param name="STMPath"></param>
        private void ReadDefaultSTMData(string STMPath)
        {
            // Each trimmed line is tested against label substrings in a fixed chain where the
            // first match wins, so a line holding two labels goes to the earlier branch, and a new
            // label must be placed with that in mind. Values are stored as the raw text GetValue
            // returns.
            string strCurrLine = string.Empty;
            LinkData CurrLinkData;
            NetworkInfo currNetworkData;
            int SecondCounter = 0;
            bool bCopySecondData = false;

            // Both lists and the project data are reset before the existence check, so a missing
            // file leaves empty lists and InitDefault values rather than the results of an earlier
            // read.
            m_ExistingNetworks = new List<NetworkInfo>();
            m_CurrLinkDataList = new List<LinkData>();

            m_CurrProjectData.InitDefault();
            currNetworkData = new NetworkInfo();
            currNetworkData.InitDefault();

            m_STMLogWriter.WriteLine("ReadDefaultSTMData begin");

            // Read the project variables from default.stm.
            if (!File.Exists(STMPath))
            {
                m_STMLogWriter.WriteLine("ReadDefaultSTMData end");
                return;
            }

            StreamReader STMStreamReader = new StreamReader(STMPath, Encoding.Default);

            #region Parse The Lines
            // The reader is shared with ReadLinkData, which advances it through whole link blocks;
            // this loop resumes with the line after each block.
            while (!STMStreamReader.EndOfStream)
            {
                // Read each line in STM
                strCurrLine = STMStreamReader.ReadLine().Trim();

                #region Project Data
                if (strCurrLine.Contains("Project Name"))
                {
                    m_CurrProjectData.ProjectName = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Starting HGL"))
                {
                    m_CurrProjectData.StHGL = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Min Cover ="))
                {
                    m_CurrProjectData.MinCover = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Zero Min Cover at outfalls"))
                {
                    m_CurrProjectData.ZeroMinCoverOutfall = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Design Vel"))
                {
                    m_CurrProjectData.DesignVel = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Max Slope"))
                {
                    m_CurrProjectData.MaxSlope = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Min Pipe Size"))
                {
                    m_CurrProjectData.MinPipeSize = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Max Pipe Size"))
                {
                    m_CurrProjectData.MaxPipeSize = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Default Pipe n-value"))
                {
                    m_CurrProjectData.DefPipenVal = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Omit 21-inch pipes"))
                {
                    m_CurrProjectData.Omit21InchPipe = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Omit 27-inch pipes"))
                {
                    m_CurrProjectData.Omit27InchPipe = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Omit 33-inch pipes"))
                {
                    m_CurrProjectData.Omit33InchPipe = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Design Alignment"))
                {
                    m_CurrProjectData.DesignAlignment = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Allow smaller downstream pipe sizes"))
                {
                    m_CurrProjectData.AllowSmallerDownPipeSize = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("N-Value of Inlets"))
                {
                    m_CurrProjectData.NValueForInlet = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Grate Design Depth"))
                {
                    m_CurrProjectData.GrateDesignDepth = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Composite C1"))
                {
                    m_CurrProjectData.CompositeC1 = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Composite C2"))
                {
                    m_CurrProjectData.CompositeC2 = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Composite C3"))
                {
                    m_CurrProjectData.CompositeC3 = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Min. Starting Depth"))
                {
                    m_CurrProjectData.MinStartingDepth = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Accumulate Known Qs"))
                {
                    m_CurrProjectData.AccumulateQS = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Use Inlet Captured Flows in System"))
                {
                    m_CurrProjectData.UseInletCapturedFlows = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Auto Compute Junct. Loss Coeff"))
                {
                    m_CurrProjectData.AutoCompleteJuncLossCoieff = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Supress Pipe Travel Time"))
                {
                    m_CurrProjectData.SupressPipeTravelTime = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains(STR_MINIMUMTCUSEDTOCALCINTENSITY))
                {
                    m_CurrProjectData.MinTOC = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Check for Inlet Control?"))
                {
                    m_CurrProjectData.CheckForInletControl = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Correct for EGL discrepancy"))
                {
                    m_CurrProjectData.CorrectEGLDiscrepancy = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Using HDS-5 Method?"))
                {
                    m_CurrProjectData.UsingHDS5Method = GetValue(strCurrLine);
                }
                else if (strCurrLine.Contains("Curb Opening"))
                {
                    m_CurrProjectData.CurbOppening = GetValue(strCurrLine);
                }
                //Find all the default networks
                else if (strCurrLine.Contains("Network Name ="))
                {
                    // A "Network Name =" line starts a new NetworkInfo with quotes removed from
                    // its name, to be paired with the ID of the next "Line ID" block.
                    currNetworkData = new NetworkInfo();
                    currNetworkData.InitDefault();
                    currNetworkData.Network = GetValue(strCurrLine).Replace("\"", "");
                }
                #endregion

                // Collect the Current Link (Pipe) Info
                #region Link Data
                else if (strCurrLine.Contains("Line ID"))
                {
                    {
                        // ReadLinkData consumes the rest of this link's lines up to its dashed
                        // separator, so labels inside the block never reach the project branches
                        // above.
                        CurrLinkData = ReadLinkData(strCurrLine, STMStreamReader);
                        m_CurrLinkDataList.Add(CurrLinkData);
                        // Only the first Line ID after a network name is paired with it.
                        if (currNetworkData.Network != string.Empty)
                        {
                            // The stored ID has quotes removed and non-breaking spaces (U+00A0)
                            // turned into ordinary spaces.
                            currNetworkData.LinkID = CurrLinkData.LinkID.Replace("\"", "");
                            currNetworkData.LinkID = currNetworkData.LinkID.Replace("\xA0", " ");
                            m_ExistingNetworks.Add(currNetworkData);
                            // Clearing Network makes later Line ID blocks skip the pairing until
                            // another "Network Name =" line starts a new NetworkInfo.
                            currNetworkData.Network = string.Empty;
                        }
                    }
                }
                else if (strCurrLine.Contains("IDF Curves"))
                {
                    // Marks the start of the IDF section; from here the counter below runs for
                    // every remaining line of the outer loop and is never reset.
                    bCopySecondData = true;
                }
                #endregion
                if (bCopySecondData)
                    SecondCounter++;

                #region IDF Path
                // Counting includes the "IDF Curves" line itself as 1, so 15 falls on the 14th
                // outer-loop line after it, and lines consumed inside ReadLinkData are not
                // counted. Because the counter only grows, that position is checked once, and an
                // empty line there keeps the IDFFileName set by InitDefault.
                if (SecondCounter == 15)
                {
                    if (strCurrLine != string.Empty)
                        m_CurrProjectData.IDFFileName = strCurrLine;
                }
            }
            // Closing waits until the loop ends because ReadLinkData reads from this same reader.
            STMStreamReader.Close();
            m_STMLogWriter.WriteLine("ReadDefaultSTMData end");
            #endregion
            #endregion
        }
        #endregion

        #region ReadLinkData
        /// <summary>
        /// ReadLinkData
        /// </summary>
        /// <param name="CurrLine"></param>
        /// <param name="STMStreamReader"></param>
        /// <returns></returns>
        private LinkData ReadLinkData(string CurrLine, StreamReader STMStreamReader)
        {
            // Builds one LinkData from the lines after a "Line ID" line, starting from InitDefault
            // values with the ID taken from that line. Reading stops at a line equal to the quoted
            // row of dashes. That row has no quote-comma separator, so GetValue gives empty, the
            // loop continues, and the while test then ends it. StreamReader.ReadLine returns null
            // at end of file, so a block without that row makes the Trim call throw.
            m_STMLogWriter.WriteLine("ReadLinkData begin");
            LinkData CurrentLinkData = new LinkData();
            CurrentLinkData.InitDefault();
            CurrentLinkData.LinkID = GetValue(CurrLine);
            while (CurrLine != "\"---------------------------------------\"")
            {
                CurrLine = STMStreamReader.ReadLine().Trim();
                // Lines whose GetValue is empty are skipped before label matching. This includes a
                // "User def. Sta" line with nothing after its separator; the fixed TOC block below
                // is then not read, and its lines go through this chain like any others.
                if (GetValue(CurrLine) == string.Empty)
                {
                    // continue goes back to the while test, which is where the separator row ends
                    // the loop.
                    continue;
                }
                else if (CurrLine.Contains("Bearing"))
                {
                    CurrentLinkData.Bearing = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Known Q"))
                {
                    CurrentLinkData.KnownQ = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Sub Drainage Area 1"))
                {
                    // The three "Sub Drainage Area" tests come before the plain "Drainage Area"
                    // test. Those lines also contain "Drainage Area", so reversing the order would
                    // send them into DrainageArea.
                    CurrentLinkData.SubDrainageArea1 = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Sub Drainage Area 2"))
                {
                    CurrentLinkData.SubDrainageArea2 = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Sub Drainage Area 3"))
                {
                    CurrentLinkData.SubDrainageArea3 = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Line Part ID"))
                {
                    CurrentLinkData.LinePartID = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Line Part Description"))
                {
                    CurrentLinkData.LinePartDescription = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Junction Part ID"))
                {
                    CurrentLinkData.JunctionPartID = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Junction Part Description"))
                {
                    CurrentLinkData.JunctionPartDescription = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Drainage Area"))
                {
                    CurrentLinkData.DrainageArea = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Runoff Coeff."))
                {
                    CurrentLinkData.RunoffCoeff = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Inlet Time"))
                {
                    CurrentLinkData.InletTime = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Line Length"))
                {
                    CurrentLinkData.LineLength = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Invert Elev Dn"))
                {
                    CurrentLinkData.InvertElevDn = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Line Slope"))
                {
                    CurrentLinkData.LineSlope = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Invert Elev Up"))
                {
                    CurrentLinkData.InvertElevUp = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Rise"))
                {
                    // "Rise" and "Span" are short substrings: any line that reaches these tests
                    // and contains them is stored as Rise or Span, so labels tested later must not
                    // contain these words.
                    CurrentLinkData.Rise = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Span"))
                {
                    CurrentLinkData.Span = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("No. Barrels"))
                {
                    CurrentLinkData.NoOfBarrels = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("\"N-Value"))
                {
                    // The leading quote in the "N-Value" test means a label such as Gutter
                    // N-Value, where a space precedes N, does not match here and reaches the
                    // GutterNVal test at the end.
                    CurrentLinkData.NVal = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Line Type"))
                {
                    CurrentLinkData.LineType = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Ground / Rim Elev Dn"))
                {
                    CurrentLinkData.GroundRimElevDn = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Ground / Rim Elev Up"))
                {
                    CurrentLinkData.GroundRimElevUp = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Junction Type"))
                {
                    CurrentLinkData.JuncType = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Junction Loss Coeff"))
                {
                    CurrentLinkData.JunctionLossCoieff = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("User def. Sta"))
                {
                    // After "User def. Sta" comes a fixed, unlabeled block: one skipped line, then
                    // 36 value lines read by position, twelve for each of sections A, B and C.
                    // Each section gives sheet flow (roughness, flow length, rainfall, slope),
                    // shallow flow (flow length, slope, surface type) and channel flow
                    // (cross-section area, WetParameter, slope, roughness, flow length). A missing
                    // or extra line shifts every later value.
                    CurrentLinkData.UserDefinedSta = GetValue(CurrLine);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    // The line read just above is discarded by this second read.
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    // Sheet A
                    CurrentLinkData.TOCData.SecASheetRoughness = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecASheetFlowLentgh = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecASheetRainfall = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecASheetSlope = CurrLine.Trim().ToDoubleDef(0.0);
                    // Shallow A
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecAShalloFlowLength = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecAShallowSlope = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecAShallowSurfaceType = CurrLine.Trim();
                    // Channelized A
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecAChannelXSectionArea = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecAChannelWetParameter = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecAChannelSlope = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecAChannelRoughness = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecAChannelFowLength = CurrLine.Trim().ToDoubleDef(0.0);

                    // Sheet B
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecBSheetRoughness = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecBSheetFlowLentgh = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecBSheetRainfall = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecBSheetSlope = CurrLine.Trim().ToDoubleDef(0.0);
                    // Shallow B
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecBShalloFlowLength = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecBShallowSlope = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecBShallowSurfaceType = CurrLine.Trim();
                    // Channelized B
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecBChannelXSectionArea = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecBChannelWetParameter = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecBChannelSlope = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecBChannelRoughness = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecBChannelFowLength = CurrLine.Trim().ToDoubleDef(0.0);

                    // Sheet C
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecCSheetRoughness = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecCSheetFlowLentgh = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecCSheetRainfall = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecCSheetSlope = CurrLine.Trim().ToDoubleDef(0.0);
                    // Shallow C
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecCShalloFlowLength = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecCShallowSlope = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecCShallowSurfaceType = CurrLine.Trim();
                    // Channelized C
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecCChannelXSectionArea = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecCChannelWetParameter = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecCChannelSlope = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecCChannelRoughness = CurrLine.Trim().ToDoubleDef(0.0);
                    CurrLine = STMStreamReader.ReadLine().Trim();
                    CurrentLinkData.TOCData.SecCChannelFowLength = CurrLine.Trim().ToDoubleDef(0.0);
                }
                else if (CurrLine.Contains("Structure Shape"))
                {
                    CurrentLinkData.StructShape = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Structure Length"))
                {
                    CurrentLinkData.StructLength = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Structure Width"))
                {
                    CurrentLinkData.StructWidth = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("HGL Down"))
                {
                    CurrentLinkData.HGLDown = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("HGL Up"))
                {
                    CurrentLinkData.HGLUp = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("HGL Junct"))
                {
                    CurrentLinkData.HGLJunct = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("EGL Down"))
                {
                    CurrentLinkData.EGLDown = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("EGL Up"))
                {
                    CurrentLinkData.EGLUp = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("EGL Junct"))
                {
                    CurrentLinkData.EGLJunct = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Velocity Down"))
                {
                    CurrentLinkData.VelocityDown = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Velocity Up"))
                {
                    CurrentLinkData.VelocityUp = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Grate Opening Area"))
                {
                    CurrentLinkData.GrateOpeningArea = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Downstream Inlet No."))
                {
                    CurrentLinkData.DownStreamInletNo = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Inlet Length"))
                {
                    CurrentLinkData.InletLength = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Inlet throat height"))
                {
                    CurrentLinkData.InletThroatHeight = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Grate Width"))
                {
                    CurrentLinkData.GrateWidth = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Grate Length"))
                {
                    CurrentLinkData.GrateLength = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Known Capacity"))
                {
                    CurrentLinkData.KnownCapacity = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Gutter Width"))
                {
                    CurrentLinkData.GutterWidth = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Gutter Slope"))
                {
                    CurrentLinkData.GutterSlope = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Inlet Cross Slope Sw"))
                {
                    CurrentLinkData.InletCrossSlopeSW = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Inlet Cross Slope Sx"))
                {
                    CurrentLinkData.InletCrossSlopeSX = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Inlet Sag"))
                {
                    CurrentLinkData.InletSag = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Inlet ID"))
                {
                    CurrentLinkData.InletID = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Local Inlet Depression"))
                {
                    CurrentLinkData.LocalInletDepression = GetValue(CurrLine);
                }
                else if (CurrLine.Contains("Gutter N-Value"))
                {
                    CurrentLinkData.GutterNVal = GetValue(CurrLine);
                }
            }
            m_STMLogWriter.WriteLine("ReadLinkData end");
            // Fields whose labels never appear in the block keep their InitDefault values.
            return CurrentLinkData;
        }
        #endregion

        #region  GetValue
        /// <summary>
        /// GetValue
        /// </summary>
        /// <param name="Line"></param>
        /// <returns></returns>
        private string GetValue(string Line)
        {
            // Returns the untrimmed text between the first and second occurrences of a quote
            // followed by a comma. For "Rise (in)",24.00 the split yields "Rise (in) and 24.00, so
            // 24.00 comes back. A quoted value keeps its own quotes, which is why callers strip
            // them. A line without the separator returns an empty string.
            m_STMLogWriter.WriteLine("GetValue begin");
            string Seperator = "\",";
            // StringSplitOptions.None keeps empty pieces, so a line that starts with the separator
            // still puts the following text at index 1.
            string[] strSplitValue = Line.Split(new string[] { Seperator }, StringSplitOptions.None);
            if (strSplitValue.Length > 1)
            {
                m_STMLogWriter.WriteLine("GetValue end");
                return strSplitValue[1];
            }
            else
            {
                m_STMLogWriter.WriteLine("GetValue end");
                return string.Empty;
            }
        }

        #endregion

        #region GetCurrentLinkDefVal
        /// <summary>
        /// GetCurrentLinkDefVal
        /// </summary>
        /// <param name="LinkID"></param>
        /// <returns></returns>
        private LinkData GetCurrentLinkDefVal(string LinkID)
        {
            // Finds the link record read from the STM file whose ID matches LinkID. Stored IDs
            // lose their quotes, and both sides pass through ReplaceAlt255 before an ordinal,
            // case-sensitive string.Equals; LinkID itself is not stripped of quotes. The first
            // match in file order wins, and with no match a fresh InitDefault record is returned
            // instead of null.
            m_STMLogWriter.WriteLine("GetCurrentLinkDefVal begin");
            LinkData CurrentLinkData = new LinkData();
            CurrentLinkData.InitDefault();

            string strCurrLinkId = string.Empty;

            foreach (LinkData currlinkData in m_CurrLinkDataList)
            {
                strCurrLinkId = currlinkData.LinkID.Replace("\"", "");
                if (string.Equals(strCurrLinkId.ReplaceAlt255(), LinkID.ReplaceAlt255()))
                {
                    m_STMLogWriter.WriteLine("GetCurrentLinkDefVal end");
                    return currlinkData;
                }
            }
            m_STMLogWriter.WriteLine("GetCurrentLinkDefVal end");
            return CurrentLinkData;
        }

        #endregion

        #region GetTotalDrainageArea
        /// <summary>
        /// GetTotalDrainageArea
        /// </summary>
        /// <param name="Link"></param>
        /// <returns></returns>
        private double GetTotalDrainageArea(Entity Link)
        {
            // Adds AreaMeasured over the subbasins GetSubbasin matches; a null from GetSubbasin
            // and an empty match both give 0.0. The LINQ query returned by GetSubbasin runs here,
            // against m_SSADoc.Areas as it stands at this moment.
            IEnumerable<Subbasin> subbasins = null;
            double totalDrainageArea = 0.0;
            m_STMLogWriter.WriteLine("GetTotalDrainageArea begin");
            subbasins = GetSubbasin(Link);
            if (subbasins == null)
            {
                m_STMLogWriter.WriteLine("GetTotalDrainageArea end");
                return 0.0;
            }
            {
                foreach (Subbasin subbasin in subbasins)
                {
                    // AreaMeasured values are summed as stored, with no unit conversion.
                    totalDrainageArea += subbasin.AreaMeasured;
                }
            }
            m_STMLogWriter.WriteLine("GetTotalDrainageArea end");
            return totalDrainageArea;
        }
        #endregion

        #region GetSubbasin
        /// <summary>
        /// GetSubbasin
        /// </summary>
        /// <param name="Link"></param>
        /// <returns></returns>
        private IEnumerable<Subbasin> GetSubbasin(Entity Link)
        {
            // For a link, looks up subbasins for the node GetConnectedNode gives for its UP end;
            // for a control node, matches areas whose OutletHandle equals the node's own
            // EntityHandle. Other entity types and failed casts return null. Link must not be
            // null, since EntityType is read without a check.
            IEnumerable<Subbasin> subbasin = null;
            m_STMLogWriter.WriteLine("GetSubbasin begin");
            if (Link.EntityType == ENTITY_TYPE.LINK)
            {
                Link CurrLink = Link as Link;
                if (CurrLink != null)
                {
                    subbasin = GetSubbasin(GetConnectedNode(CurrLink, NodePOS.UP));
                }
            }
            else if (Link.EntityType == ENTITY_TYPE.CONTROL_NODE)
            {
                ControlNode CurrCNode = Link as ControlNode;
                if (CurrCNode != null)
                {
                    // Cast<Subbasin> expects every item in Areas to be a Subbasin, or enumeration
                    // throws InvalidCastException. Where is lazy, so nothing is filtered until the
                    // caller enumerates.
                    subbasin = m_SSADoc.Areas.Cast<Subbasin>().Where(x => x.OutletHandle == CurrCNode.EntityHandle);
                }
            }
            m_STMLogWriter.WriteLine("GetSubbasin end");
            return subbasin;
        }
        #endregion

        #region GetSubbasin
        /// <summary>
        /// GetSubbasin
        /// </summary>
        /// <param name="ConnectedNode"></param>
        /// <returns></returns>
        private IEnumerable<Subbasin> GetSubbasin(Node ConnectedNode)
        {
            // Returns a lazy query over all areas whose OutletHandle equals
            // ConnectedNode.EntityHandle. The result itself is never null, so the null check in
            // GetTotalDrainageArea only catches the other overload's null cases. A null
            // ConnectedNode fails only when the query is enumerated, because the lambda reads
            // EntityHandle at that point.
            IEnumerable<Subbasin> subBasin = null;
            m_STMLogWriter.WriteLine("GetSubbasin begin");
            subBasin = m_SSADoc.Areas.Cast<Subbasin>().Where(x => x.OutletHandle == ConnectedNode.EntityHandle);
            m_STMLogWriter.WriteLine("GetSubbasin end");
            return subBasin;
        }
        #endregion

        #endregion
    }
}
