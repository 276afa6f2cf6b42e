using System;
using System.Collections.Generic;
using System.Linq;

using ICSharpCode.SharpZipLib.Zip;

using Autodesk.SOLLETRO.Algorithms;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;
using Autodesk.SOLLETRO.SSA.Data.Hydrology;
using Autodesk.SOLLETRO.SSA.Data.Others;
using Autodesk.SOLLETRO.SSA.IO.AINP;

namespace Autodesk.SOLLETRO.SSA.IO
{
    public partial class AINPAccess
    {
        /// <summary>
        /// Reads the UK hydrology section, where each line holds a tag followed by a value, and
        /// sets the matching UKOptions member. Lines that split into no fields are skipped. Any
        /// exception, such as from an unknown tag, is rethrown, so one bad line stops the whole
        /// import.
        /// </summary>
        private void ImportUKHydrologyOptions(UKOptions UKOptions)
        {
            string[] strSeperator = new string[] { " " };
            string strToken = string.Empty;
            string strValue = string.Empty;

            string[] aryLineParts = null;
            try
            {
                foreach (SECTION_PARAMETERS objParameters in (List<SECTION_PARAMETERS>)this.m_AINPData[AINP_SECTIONS.UK_HYDROLOGY_OPTIONS])
                {
                    aryLineParts = objParameters.Line.Split(strSeperator, StringSplitOptions.RemoveEmptyEntries);
                    if (aryLineParts.Length > 0)
                    {
                        strToken = aryLineParts[0];
                        strValue = aryLineParts.Length > 1 ? aryLineParts[1] : string.Empty; // an empty postal code or town is written as the tag alone

                        // Enum.Parse here is case-sensitive, so the tag must match the enum member
                        // name exactly, and an unknown tag throws an ArgumentException.
                        switch ((AINP_UK_HYDROLOGY_OPTIONS_TAGS)Enum.Parse(typeof(AINP.AINP_UK_HYDROLOGY_OPTIONS_TAGS), strToken))
                        {
                            case AINP_UK_HYDROLOGY_OPTIONS_TAGS.GEOGRAPHICAL_LOCATION:
                                // Empty or unknown text makes Enum.Parse throw, so a location tag
                                // written without a value ends the import.
                                UKOptions.GeographicalLoction = (UK_GEO_LOCATION)Enum.Parse(typeof(UK_GEO_LOCATION), strValue);
                                break;

                            case AINP_UK_HYDROLOGY_OPTIONS_TAGS.POSTAL_CODE:
                                // The value is cut from the whole trimmed line rather than taken
                                // from the split parts, so a postal code that contains spaces
                                // stays whole; for example "POSTAL_CODE  X1 2Y" gives "X1 2Y".
                                UKOptions.PostalCode = objParameters.Line.Trim().Substring(strToken.Length).Trim();
                                break;

                            case AINP_UK_HYDROLOGY_OPTIONS_TAGS.TOWNS:
                                // Same method as the postal code, so a town name made of several
                                // words is kept intact.
                                UKOptions.Town = objParameters.Line.Trim().Substring(strToken.Length).Trim();
                                break;

                            case AINP_UK_HYDROLOGY_OPTIONS_TAGS.SAAR:
                                // The numeric options pass a float literal as the default, which
                                // is widened to double.
                                UKOptions.SAAR = strValue.ToDoubleDef(0.0f);
                                break;

                            case AINP_UK_HYDROLOGY_OPTIONS_TAGS.WRAP:
                                UKOptions.WRAP = strValue.ToDoubleDef(0.0f);
                                break;

                            case AINP_UK_HYDROLOGY_OPTIONS_TAGS.HOUR_INTENSITY:
                                UKOptions.HourIntensity = strValue.ToDoubleDef(0.0f);
                                break;

                            case AINP_UK_HYDROLOGY_OPTIONS_TAGS.R_RATIO:
                                UKOptions.RRatio = strValue.ToDoubleDef(0.0f);
                                break;

                            case AINP_UK_HYDROLOGY_OPTIONS_TAGS.TIME_OF_ENTRY:
                                UKOptions.TimeOfEntry = strValue.ToDoubleDef(0.0f);
                                break;

                            case AINP_UK_HYDROLOGY_OPTIONS_TAGS.VOL_RUNOFF_COEFF:
                                UKOptions.VolRunoffCoeff = strValue.ToDoubleDef(0.0f);
                                break;

                            case AINP_UK_HYDROLOGY_OPTIONS_TAGS.MAX_RAINFALL_RATE:
                                UKOptions.MaxRainfallRate = strValue.ToDoubleDef(0.0f);
                                break;

                            case AINP_UK_HYDROLOGY_OPTIONS_TAGS.SAND_ROUGHNESS:
                                UKOptions.SandRoughness = strValue.ToDoubleDef(0.0f);
                                break;

                            case AINP_UK_HYDROLOGY_OPTIONS_TAGS.PERCENTAGE_IMPAREA:
                                UKOptions.ImperviousArea = strValue.ToDoubleDef(0.0f);
                                break;

                            case AINP_UK_HYDROLOGY_OPTIONS_TAGS.RAINFALL_PROFILE:
                                // The value is upper-cased before parsing, so this option accepts
                                // any letter case, unlike the tag itself.
                                UKOptions.RainfallProfile =
                                 (UK_RAINFALL_PROFILE)Enum.Parse(typeof(UK_RAINFALL_PROFILE), strValue.ToUpper());
                                break;

                            case AINP_UK_HYDROLOGY_OPTIONS_TAGS.ARF:
                                // The flags are stored as numbers, and a flag is set only when the
                                // number is negative; for example "-1" gives true, while "0" and
                                // "1" both give false. The other CHECKED_ tags below follow the
                                // same rule.
                                UKOptions.IsARF = (strValue.ToDoubleDef(0.0f) < 0.0f) ? true : false;
                                break;

                            case AINP_UK_HYDROLOGY_OPTIONS_TAGS.CHECKED_SAAR:
                                UKOptions.IsSAAR = (strValue.ToDoubleDef(0.0f) < 0.0f) ? true : false;
                                break;

                            case AINP_UK_HYDROLOGY_OPTIONS_TAGS.CHECKED_WRAP:
                                UKOptions.IsWRAP = (strValue.ToDoubleDef(0.0f) < 0.0f) ? true : false;
                                break;

                            case AINP_UK_HYDROLOGY_OPTIONS_TAGS.CHECKED_M5_60:
                                UKOptions.IsM5_60 = (strValue.ToDoubleDef(0.0f) < 0.0f) ? true : false;
                                break;

                            case AINP_UK_HYDROLOGY_OPTIONS_TAGS.CHECKED_RRATIO:
                                UKOptions.IsRRatio = (strValue.ToDoubleDef(0.0f) < 0.0f) ? true : false;
                                break;

                            case AINP_UK_HYDROLOGY_OPTIONS_TAGS.CHECKED_POSTAL:
                                UKOptions.IsPostalCode = (strValue.ToDoubleDef(0.0f) < 0.0f) ? true : false;
                                break;

                            case AINP_UK_HYDROLOGY_OPTIONS_TAGS.CHECKED_TOWN:
                                UKOptions.IsTownCity = (strValue.ToDoubleDef(0.0f) < 0.0f) ? true : false;
                                break;

                            case AINP_UK_HYDROLOGY_OPTIONS_TAGS.CHECKED_LOCATION:
                                UKOptions.IsPickFromMap = (strValue.ToDoubleDef(0.0f) < 0.0f) ? true : false;
                                break;
                        }
                    }
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Adds one runoff coefficient entry to a subbasin for each row. Each row holds seven
        /// fields: label, area, soil group, coefficient, description, row and column. A row with
        /// fewer fields throws IndexOutOfRangeException, and rows whose label matches no subbasin
        /// are skipped. Because the area percentage uses AreaMeasured, subbasins should have their
        /// measured area set before this method runs.
        /// </summary>
        private void ImportRunoffCoeffData(SSADocument Document)
        {
            string[] strSeperator = new string[] { " " };

            string[] aryLineParts = null;
            Subbasin objSubbasin = null;
            RUNOFF_COEFFICIENT objRunoffCoefficient;

            // A new Subbasin supplies the starting coefficient list that each subbasin's list is
            // compared with.
            Subbasin objDefault = new Subbasin();

            foreach (SECTION_PARAMETERS objParameters in (List<SECTION_PARAMETERS>)this.m_AINPData[AINP_SECTIONS.ARUNOFFCOEFF])
            {
                aryLineParts = objParameters.Line.Split(strSeperator, StringSplitOptions.RemoveEmptyEntries);

                objSubbasin = (Subbasin)Document.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, aryLineParts[0].Trim());

                if (objSubbasin != null)
                {
                    // When the subbasin's list still matches the list of a new Subbasin, its first
                    // entry is removed before the imported row is added, so that starting entry
                    // does not stay ahead of the file's rows. Once rows have been added, the list
                    // no longer matches and later rows are simply appended.
                    if (objSubbasin.RunoffCoefficient.HasSameElements<RUNOFF_COEFFICIENT>(objDefault.RunoffCoefficient))
                    {
                        if (objSubbasin.RunoffCoefficient.Count > 0)
                        {
                            objSubbasin.RunoffCoefficient.RemoveAt(0);
                        }
                    }

                    objRunoffCoefficient = new RUNOFF_COEFFICIENT();
                    objRunoffCoefficient.Description = objParameters.Description;
                    objRunoffCoefficient.Area = aryLineParts[1].ToDoubleDef(0.0f);

                    // The percentage is computed only when the measured area is positive, which
                    // avoids dividing by zero. Otherwise PercentageArea keeps its initial value.
                    // Example: an area of 2.5 in a subbasin measuring 10 gives 2.5 * 100 / 10 =
                    // 25.
                    if (objSubbasin.AreaMeasured > 0.0f)
                    {
                        objRunoffCoefficient.PercentageArea = objRunoffCoefficient.Area * 100 / objSubbasin.AreaMeasured;
                    }

                    objRunoffCoefficient.SoilGroup = aryLineParts[2].Trim();
                    objRunoffCoefficient.RunoffCoefficient = aryLineParts[3].ToDoubleDef(0.0f);
                    // Fields are split on spaces, so a description must be a single token. Each
                    // '±' in it is turned back into a space; for example "Open±space" becomes
                    // "Open space".
                    objRunoffCoefficient.Description = aryLineParts[4].Trim().Replace('±', ' ');
                    // Row and Column fall back to -1 when their text cannot be read as an integer.
                    objRunoffCoefficient.Row = aryLineParts[5].ToIntDef(-1);
                    objRunoffCoefficient.Column = aryLineParts[6].ToIntDef(-1);

                    objSubbasin.RunoffCoefficient.Add(objRunoffCoefficient);
                }
            }
        }

        /// <summary>
        /// Adds curve number entries to subbasins using the same seven-field layout, default-entry
        /// removal and percentage rule as ImportRunoffCoeffData. The curve number takes the
        /// coefficient's place in the fourth field.
        /// </summary>
        private void ImportACurveNumberData(SSADocument Document)
        {
            string[] strSeperator = new string[] { " " };

            string[] aryLineParts = null;
            Subbasin objSubbasin = null;

            CURVE_NUMBER objCurveNumber;
            Subbasin objDefault = new Subbasin();

            foreach (SECTION_PARAMETERS objParameters in (List<SECTION_PARAMETERS>)this.m_AINPData[AINP_SECTIONS.ACURVENUMBER])
            {
                aryLineParts = objParameters.Line.Split(strSeperator, StringSplitOptions.RemoveEmptyEntries);

                objSubbasin = (Subbasin)Document.GetSubbasin(AREA_SEARCH_ON.ON_LABEL, aryLineParts[0].Trim());

                if (objSubbasin != null)
                {
                    if (objSubbasin.CurveNumber.HasSameElements<CURVE_NUMBER>(objDefault.CurveNumber))
                    {
                        if (objSubbasin.CurveNumber.Count > 0)
                        {
                            objSubbasin.CurveNumber.RemoveAt(0);
                        }
                    }

                    objCurveNumber = new CURVE_NUMBER();
                    objCurveNumber.Area = aryLineParts[1].ToDoubleDef(0.0f);

                    if (objSubbasin.AreaMeasured > 0.0f)
                    {
                        objCurveNumber.PercentageArea = objCurveNumber.Area * 100 / objSubbasin.AreaMeasured;
                    }

                    objCurveNumber.SoilGroup = aryLineParts[2].Trim();
                    objCurveNumber.CurveNumber = aryLineParts[3].ToDoubleDef(0.0f);
                    objCurveNumber.Description = aryLineParts[4].Trim().Replace('±', ' ');
                    objCurveNumber.Row = aryLineParts[5].ToIntDef(-1);
                    objCurveNumber.Column = aryLineParts[6].ToIntDef(-1);

                    objSubbasin.CurveNumber.Add(objCurveNumber);
                }
            }
        }

        /// <summary>
        /// Builds HEC1 curves from rows of two shapes. Four fields (label, type, x, y) start a new
        /// curve, give it the next document handle and add it to Document.Curves. Three fields
        /// (label, x, y) add a point to the curve started most recently. The label on a three-field
        /// row is not checked, so its point goes to whatever curve came last. A three-field row
        /// must come after some four-field row, and rows with any other field count are ignored.
        /// </summary>
        private void ImportHEC1CurveData(SSADocument Document)
        {
            string[] strSeperator = new string[] { " " };

            string[] aryLineParts = null;
            Curve objCurve = null;

            Point3d objCurveData = new Point3d();

            foreach (SECTION_PARAMETERS objParameters in (List<SECTION_PARAMETERS>)this.m_AINPData[AINP_SECTIONS.HEC1_CURVES])
            {
                aryLineParts = objParameters.Line.Split(strSeperator, StringSplitOptions.RemoveEmptyEntries);

                objCurveData = new Point3d();

                if (aryLineParts.Count() == 4)
                {
                    objCurve = new CCSCurve();
                    objCurve.EntityHandle = Document.GetNextHandle();
                    objCurve.Description = objParameters.Description;
                    // The type text in the second field is mapped by GetHEC1CurveType, which never
                    // fails on unknown text.
                    objCurve.CurveType = GetHEC1CurveType(aryLineParts[1]);
                    objCurve.Label = aryLineParts[0].Trim();
                    objCurve.CurveData = new VertexIterator();
                    objCurveData.XCoor = aryLineParts[2].ToDoubleDef(0.0);
                    objCurveData.YCoor = aryLineParts[3].ToDoubleDef(0.0);
                    objCurve.CurveData.Add(objCurveData);

                    // The curve is added to the document here, right after its first point. Points
                    // from the rows that follow are added through objCurve.
                    Document.Curves.Add(objCurve);
                }
                else if (aryLineParts.Count() == 3)
                {
                    objCurveData.XCoor = aryLineParts[1].ToDoubleDef(0.0);
                    objCurveData.YCoor = aryLineParts[2].ToDoubleDef(0.0);
                    objCurve.CurveData.Add(objCurveData);
                }
            }
        }

        /// <summary>
        /// Maps a type name to CURVE_TYPE after trimming and upper-casing it, so the match ignores
        /// case and surrounding spaces. Any unrecognised name gives HEC1_UNIT_HYDROGRAPH, the same
        /// result as the first case.
        /// </summary>
        private CURVE_TYPE GetHEC1CurveType(string StrHEC1CurveType)
        {
            switch (StrHEC1CurveType.Trim().ToUpper())
            {
                case "HEC1UNITHYDROGRAPH":
                    {
                        return CURVE_TYPE.HEC1_UNIT_HYDROGRAPH;
                    }
                case "HEC1MARICOPACOUNTYCURVE":
                    {
                        return CURVE_TYPE.HEC1_MARICOPA_COUNTY;
                    }
                case "HEC1TIMEVSAREACURVE":
                    {
                        return CURVE_TYPE.HEC1_TIME_AREA;
                    }
                default:
                    {
                        return CURVE_TYPE.HEC1_UNIT_HYDROGRAPH;
                    }
            }
        }

        /// <summary>
        /// Fills the channel properties of cross-section curves from rows of seven fields: label,
        /// length, slope, maximum elevation, then left, channel and right Manning values. Only
        /// curves of type HEC1_XSECTION are changed, and ImportCCSCurveData is what sets that type,
        /// so it has to run first. A label that matches a curve of a class other than CCSCurve
        /// makes the cast throw before the type test is reached.
        /// </summary>
        private void ImportCCSCurvePropsData(SSADocument Document)
        {
            string[] strSeperator = new string[] { " " };

            string[] aryLineParts = null;
            CCSCurve objCurve = null;

            foreach (SECTION_PARAMETERS objParameters in (List<SECTION_PARAMETERS>)this.m_AINPData[AINP_SECTIONS.CCS_PROPS_HEC1])
            {
                aryLineParts = objParameters.Line.Split(strSeperator, StringSplitOptions.RemoveEmptyEntries);

                objCurve = (CCSCurve)Document.Curves.GetCurve(CURVE_SEARCH_ON.ON_LABEL, aryLineParts[0].Trim());

                if ((objCurve != null) && (objCurve.CurveType == CURVE_TYPE.HEC1_XSECTION))
                {
                    objCurve.Length = aryLineParts[1].ToDoubleDef(0.0);
                    objCurve.Slope = aryLineParts[2].ToDoubleDef(0.0);
                    objCurve.MaxElevation = aryLineParts[3].ToDoubleDef(0.0);
                    objCurve.LeftManningRougness = aryLineParts[4].ToDoubleDef(0.0);
                    objCurve.ChannelManningRougness = aryLineParts[5].ToDoubleDef(0.0);
                    objCurve.RightManningRougness = aryLineParts[6].ToDoubleDef(0.0);
                }
            }
        }

        /// <summary>
        /// Builds cross-section curves using the same four-field and three-field row scheme as
        /// ImportHEC1CurveData. Each new curve replaces any curve already in the document with the
        /// same label.
        /// </summary>
        private void ImportCCSCurveData(SSADocument Document)
        {
            string[] strSeperator = new string[] { " " };

            string[] aryLineParts = null;
            CCSCurve objCurve = null;

            Point3d objCurveData = new Point3d();

            foreach (SECTION_PARAMETERS objParameters in (List<SECTION_PARAMETERS>)this.m_AINPData[AINP_SECTIONS.CCS_CURVES])
            {
                aryLineParts = objParameters.Line.Split(strSeperator, StringSplitOptions.RemoveEmptyEntries);

                objCurveData = new Point3d();

                if (aryLineParts.Count() == 4)
                {
                    objCurve = new CCSCurve();
                    objCurve.EntityHandle = Document.GetNextHandle();
                    // HEC1_XSECTION is the type that ImportCCSCurvePropsData checks for before it
                    // writes channel properties.
                    objCurve.CurveType = CURVE_TYPE.HEC1_XSECTION;
                    objCurve.Label = aryLineParts[0].Trim();
                    objCurve.CurveData = new VertexIterator();
                    objCurveData.XCoor = aryLineParts[2].ToDoubleDef(0.0);
                    objCurveData.YCoor = aryLineParts[3].ToDoubleDef(0.0);
                    objCurve.CurveData.Add(objCurveData);

                    Document.Curves.RemoveAll(c => c.Label == objCurve.Label); // the .inp [CURVES] copy is a plain Curve
                    Document.Curves.Add(objCurve);
                }
                else if (aryLineParts.Count() == 3)
                {
                    objCurveData.XCoor = aryLineParts[1].ToDoubleDef(0.0);
                    objCurveData.YCoor = aryLineParts[2].ToDoubleDef(0.0);
                    objCurve.CurveData.Add(objCurveData);
                }
            }
        }

        /// <summary>
        /// Sets exfiltration on storage nodes from rows of six fields: label, type, elevation,
        /// maximum rate, minimum rate and decay constant. Rows whose node is missing or is not a
        /// storage node are skipped.
        /// </summary>
        private void ImportExfiltrationData(SSADocument Document)
        {
            string[] strSeperator = new string[] { " " };

            string[] aryLineParts = null;
            StorageNode objStorage = null;
            EXFILTRATION_RATE objExfiltrationRate;

            foreach (SECTION_PARAMETERS objParameters in (List<SECTION_PARAMETERS>)this.m_AINPData[AINP_SECTIONS.EXFILTRATION])
            {
                aryLineParts = objParameters.Line.Split(strSeperator, StringSplitOptions.RemoveEmptyEntries);

                objStorage = (StorageNode)Document.GetNode(NODE_SEARCH_ON.ON_LABEL, aryLineParts[0].Trim());

                if ((objStorage != null) && (objStorage.NodeType == NODE_TYPE.STORAGE))
                {
                    // The rate is read into a local, changed, and then assigned back to the node.
                    // This way the new values reach the node whether the property returns the
                    // stored object or a copy.
                    objExfiltrationRate = objStorage.ExfiltrationRate;

                    objStorage.ExfiltrationType = GetExfiltrationType(aryLineParts[1].Trim());

                    objStorage.ExfilrationAboveElevation = aryLineParts[2].ToDoubleDef(0.0);
                    objExfiltrationRate.MaxExfiltrationRate = aryLineParts[3].ToDoubleDef(0.0);
                    objExfiltrationRate.MinExfiltrationRate = aryLineParts[4].ToDoubleDef(0.0);
                    objExfiltrationRate.DecayConstant = aryLineParts[5].ToDoubleDef(0.0);

                    objStorage.ExfiltrationRate = objExfiltrationRate;
                }
            }
        }

        /// <summary>
        /// Maps the file's exfiltration keywords to EXFILTRATION_TYPE, ignoring case and
        /// surrounding spaces. Unknown text gives ABOVE_ELEVATION, the same result as
        /// "ABOVE_DEPTH".
        /// </summary>
        private EXFILTRATION_TYPE GetExfiltrationType(string StrExfilType)
        {
            switch (StrExfilType.Trim().ToUpper())
            {
                case "ABOVE_DEPTH":
                    {
                        return EXFILTRATION_TYPE.ABOVE_ELEVATION;
                    }
                case "ABOVE_ALL":
                    {
                        return EXFILTRATION_TYPE.AT_ALL_ELEVATIONS;
                    }
                case "NO_EXFILTRATION":
                    {
                        return EXFILTRATION_TYPE.NO_EXFILTRATION;
                    }
                default:
                    {
                        return EXFILTRATION_TYPE.ABOVE_ELEVATION;
                    }
            }
        }

        /// <summary>
        /// Sets the document's last zoom extents. Fields 1 and 2 form objMaxPt, fields 3 and 4 form
        /// objMinPt, and field 0 is not read. Only an empty line is skipped, so any other line
        /// needs at least five fields. Each row overwrites LastZoomExtends, so the last row in the
        /// section wins.
        /// </summary>
        private void ImportZoomCoordinateData(SSADocument Document)
        {
            string[] strSeperator = new string[] { " " };

            string[] aryLineParts = null;

            Extents objZoomExtends;
            Point3d objMaxPt;
            Point3d objMinPt;

            foreach (SECTION_PARAMETERS objParameters in (List<SECTION_PARAMETERS>)this.m_AINPData[AINP_SECTIONS.ZOOMCOORDINATES])
            {
                aryLineParts = objParameters.Line.Split(strSeperator, StringSplitOptions.RemoveEmptyEntries);

                if (aryLineParts.Count() > 0)
                {
                    objMaxPt = new Point3d();
                    objMinPt = new Point3d();

                    objMaxPt.XCoor = aryLineParts[1].ToDoubleDef(0.0f);
                    objMaxPt.YCoor = aryLineParts[2].ToDoubleDef(0.0f);
                    objMinPt.XCoor = aryLineParts[3].ToDoubleDef(0.0f);
                    objMinPt.YCoor = aryLineParts[4].ToDoubleDef(0.0f);

                    // The minimum point is passed as the first argument and the maximum point as
                    // the second.
                    objZoomExtends = Geometry.GetRectFromLowerLeftandCenter(objMinPt, objMaxPt);

                    Document.LastZoomExtends = objZoomExtends;
                }
            }
        }

        /// <summary>
        /// Adds depth-versus-volume data to storage curves that already exist in the document. Five
        /// fields (label, initial area, x, y, data type) start a new point list on the named curve.
        /// Three fields (label, x, y) add a point to that list. The data-type text must match a
        /// STORAGE_DATA_TYPE name exactly, or Enum.Parse throws.
        /// </summary>
        private void ImportDepthVsVolumeData(SSADocument Document)
        {
            string[] strSeperator = new string[] { " " };

            string[] aryLineParts = null;
            StorageCurve objStorageCurve = null;

            Point3d objCurveData = new Point3d();
            VertexIterator objDepthVsVolume = null;

            STORAGE_VOLUME_DATA objStorageVolume;
            foreach (SECTION_PARAMETERS objParameters in (List<SECTION_PARAMETERS>)this.m_AINPData[AINP_SECTIONS.DEPTHVSVOLUME])
            {
                aryLineParts = objParameters.Line.Split(strSeperator, StringSplitOptions.RemoveEmptyEntries);

                objCurveData = new Point3d();

                // A label that matches a curve of a class other than StorageCurve makes the cast
                // throw.
                if (aryLineParts.Count() == 5)
                {
                    objStorageCurve = (StorageCurve)Document.Curves.GetCurve(CURVE_SEARCH_ON.ON_LABEL, aryLineParts[0].Trim());
                    objDepthVsVolume = null; // a curve the .inp has not (no depth-area points) takes no further rows

                    if (objStorageCurve != null)
                    {
                        objStorageVolume = new STORAGE_VOLUME_DATA();
                        objStorageVolume.IntialArea = aryLineParts[1].ToDoubleDef(0.0);

                        objDepthVsVolume = new VertexIterator();
                        objCurveData.XCoor = aryLineParts[2].ToDoubleDef(0.0);
                        objCurveData.YCoor = aryLineParts[3].ToDoubleDef(0.0);

                        objStorageCurve.StorageDataType = (STORAGE_DATA_TYPE)Enum.Parse(typeof(STORAGE_DATA_TYPE), aryLineParts[4].Trim());

                        objDepthVsVolume.Add(objCurveData);

                        // The list is attached to the curve before the following rows are read.
                        // Later three-field rows add their points through objDepthVsVolume, the
                        // same list set here.
                        objStorageVolume.Data = objDepthVsVolume;

                        objStorageCurve.StorageVolumeData = objStorageVolume;
                    }
                }
                else if (aryLineParts.Count() == 3 && objDepthVsVolume != null)
                {
                    // This runs only while a five-field row has set up a list, and the row's own
                    // label is not checked.
                    objCurveData.XCoor = aryLineParts[1].ToDoubleDef(0.0);
                    objCurveData.YCoor = aryLineParts[2].ToDoubleDef(0.0);
                    objDepthVsVolume.Add(objCurveData);
                }
            }
        }

        /// <summary>
        /// Sets the divider weir length and discharge coefficient (fields 1 and 2) on flow
        /// diversion nodes found by label. The weir properties are read, changed and assigned back,
        /// so the values are stored whether the property returns a copy or the stored object.
        /// </summary>
        private void ImportDividerCoffData(SSADocument Document)
        {
            string[] strSeperator = new string[] { " " };

            string[] aryLineParts = null;
            FlowDiversion objFlowDiversion = null;

            DIVIDER_WEIR_PROPERTIES objDividerWeir = new DIVIDER_WEIR_PROPERTIES();

            foreach (SECTION_PARAMETERS objParameters in (List<SECTION_PARAMETERS>)this.m_AINPData[AINP_SECTIONS.COEFFICIENT_DIVIDER])
            {
                aryLineParts = objParameters.Line.Split(strSeperator, StringSplitOptions.RemoveEmptyEntries);

                objFlowDiversion = (FlowDiversion)Document.GetNode(NODE_SEARCH_ON.ON_LABEL, aryLineParts[0].Trim());

                if ((objFlowDiversion != null) && (objFlowDiversion.NodeType == NODE_TYPE.FLOW_DIVERSION))
                {
                    objDividerWeir = objFlowDiversion.DividerWeirProperties;
                    objDividerWeir.Length = aryLineParts[1].ToDoubleDef(0.0);
                    objDividerWeir.DischargeCofficent = aryLineParts[2].ToDoubleDef(0.0);
                    objFlowDiversion.DividerWeirProperties = objDividerWeir;
                }
            }
        }

        /// <summary>
        /// Completes inlet settings that depend on the inlet's Manufacturer. For the two
        /// gutter-curve kinds, field 1 names a curve in the document. For the maximum-capture kind,
        /// field 2 gives the maximum cutoff flow. Inlets of any other kind are left unchanged, and
        /// rows whose node is missing or is not an inlet are skipped.
        /// </summary>
        private void ImportCutOffInletData(SSADocument Document)
        {
            string[] strSeperator = new string[] { " " };

            string[] aryLineParts = null;
            Inlet objInlet = null;

            Curve objCurve = null;
            CutoffInlet objCutOffInlet = null;


            foreach (SECTION_PARAMETERS objParameters in (List<SECTION_PARAMETERS>)this.m_AINPData[AINP_SECTIONS.CUTOFF_CURVE])
            {
                aryLineParts = objParameters.Line.Split(strSeperator, StringSplitOptions.RemoveEmptyEntries);

                objInlet = (Inlet)Document.GetNode(NODE_SEARCH_ON.ON_LABEL, aryLineParts[0].Trim());

                if ((objInlet != null) && (objInlet.NodeType == NODE_TYPE.INLET))
                {
                    switch (objInlet.Manufacturer)
                    {
                        case INLET_MANUFACTURE.GUTTER_DEPTH_CURVE:
                        case INLET_MANUFACTURE.GUTTER_FLOW_CURVE:

                            // The curve must already be in Document.Curves. The inlet stores only
                            // the curve's handle, and an unknown label leaves CurveHandle as it
                            // was.
                            objCurve = Document.Curves.GetCurve(CURVE_SEARCH_ON.ON_LABEL, aryLineParts[1].Trim());

                            if (objCurve != null)
                            {
                                objInlet.CurveHandle = objCurve.EntityHandle;
                            }

                            break;

                        case INLET_MANUFACTURE.MAX_CAPTURE_CUTOFF:

                           // For this manufacturer the inlet's specification is expected to be a
                           // CutoffInlet, and the flow is written into that object.
                           objCutOffInlet = objInlet.InletSpecification as CutoffInlet;
                           objCutOffInlet.MaxCutoffFlow = aryLineParts[2].Trim().ToDoubleDef(0.0);

                            break;
                    }

                }
            }
        }
    }
}
