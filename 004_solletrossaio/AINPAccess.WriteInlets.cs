/*
 * Writes the inlet-related sections of a fixed-width text input file from a drainage document:
 * INLET, CALTRANS, GRATE, GUTTER and MEDIANINLET rows come from the document's INLET nodes, and
 * COEFFICIENT_DIVIDER rows come from its FLOW_DIVERSION nodes. Each section method follows the
 * same steps: it calls WriteSectionTag on the stream, builds two heading rows and a dashed rule in
 * a StringBuilder, appends one row per node, and then writes the builder to the stream followed by
 * a blank line. The private Set* helpers turn enum values into file keywords through a ref string
 * and assign nothing when a value matches none of their branches. The caller keeps that string
 * across loop iterations, so an unmatched value repeats the previous node's keyword. Every catch
 * rethrows, so a failure inside a section leaves whatever WriteSectionTag wrote in the stream but
 * none of that section's rows.
 */
using System;
using System.Text;
using System.IO;


using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.Utils;
using Node = Autodesk.SOLLETRO.Data.Node;
using Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes;


namespace Autodesk.SOLLETRO.SSA.IO
{
    public partial class AINPAccess
    {
        #region AInp Methods
        /// <summary>
        /// Builds the INLET section. Each inlet gets optional comment lines taken from its
        /// description, then one row of up to ten columns: label, manufacturer keyword, part
        /// number, number of inlets, type, location, combination type, curb/grate type, grate
        /// clogging factor and, only for NEENAH_FOUNDARY, the K factor.
        /// </summary>
        private void WriteInlet(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            string strTemp = string.Empty;
            string strInletType = string.Empty;
            string strSpacer = ";;";
            // These keyword holders are declared outside the loop and only overwritten on a
            // recognised value, so they carry the last assigned text from one inlet to the next;
            // before any assignment they are empty.
            string strManufacturer = string.Empty;
            string strInletTypeVal = string.Empty;
            string strInletLocation = string.Empty;
            string strCombinationType = string.Empty;
            string strCurbGrateType = string.Empty;
            StringBuilder InputEditStrBuilder = null;
            Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet CurrInlet;

            // Negative alignments left-justify and pad with spaces. The heading row is therefore
            // 13 + (1+25) + (1+16) + (1+10) + (1+16) + (1+10) + (1+20) + (1+14) + (1+9) + (1+8) =
            // 150 characters wide, and the rows below reuse the same widths so values sit under
            // their headings.
            string strToFrom = "{0, -13} {1, -25} {2, -16} {3, -10} {4, -16} {5, -10} {6, -20} {7, -14} {8, -9} {9, -8}";

            // Line one of Inlet Table (0 0 0 0)
            string[] arrLine1 = new string[] {";;"
            , "Inlet"
            , "Manufac."
            , "No. of"
            , "Inlet"
            , "Inlet"
            , "Comb."
            , "Curb_Grate"
            , "Clogg."
            , "K" };
            // Both heading arrays hold ten entries, one for each placeholder {0}..{9}. A string[]
            // passed to AppendFormat becomes its params object[] argument, so each element fills
            // one placeholder in order.
            string[] arrLine2 = new string[] {";;Name"
                                                ,"Manufac."
                                                ,"Part no."
                                                ,"Inlets"
                                                ,"Type"
                                                ,"Loc."
                                                ,"InletType"
                                                ,"Type"
                                                ,"Factor"
                                                ,"Factor"};
            try
            {
                // The whole table is collected here first and handed to the stream in a single
                // write at the end, so the stream receives no partial table if a row throws.
                InputEditStrBuilder = new StringBuilder();
                // Write Section # 2
                WriteSectionTag(AINP.AINP_SECTIONS.INLET.ToString(), AInpStreamWriter);

                InputEditStrBuilder.AppendFormat(strToFrom, arrLine1);
                InputEditStrBuilder.AppendLine();
                InputEditStrBuilder.AppendFormat(strToFrom, arrLine2);
                InputEditStrBuilder.AppendLine();
                // The rule's length is half the builder's length at this point, which is both
                // heading rows plus their line ends. With 150-character rows and two-character
                // line ends that gives (152+152)/2 = 152, so the rule is ";;" followed by 150
                // dashes. It ends one or two characters past the heading width, depending on the
                // newline length.
                strSpacer = strSpacer.PadRight((InputEditStrBuilder.Length / 2), '-');
                InputEditStrBuilder.Append(strSpacer);
                InputEditStrBuilder.AppendLine();

                //Write delta section
                foreach (Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet gNode in CurrDoc.GetNodes(Autodesk.SOLLETRO.Data.NODE_TYPE.INLET))
                {
                    if (gNode is Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet)
                    {
                        CurrInlet = (Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet)gNode;

                        // A description becomes leading comment lines. Each embedded newline gets
                        // a ";" after it, so "a\nb" is written as ";a" and ";b" on two lines and
                        // no part of the text lands in the data row.
                        if (CurrInlet.Description.Length > 0)
                        {
                            InputEditStrBuilder.AppendFormat(";{0}", CurrInlet.Description.Replace("\n", "\n;"));
                            InputEditStrBuilder.AppendLine();
                        }

                        // The two leading spaces plus a width of 11 make the label field 13
                        // characters wide, the same as the ";;"/";;Name" heading column.
                        InputEditStrBuilder.AppendFormat("  {0, -11}", CurrInlet.Label);

                        //2. Inlet Manufacturer Type
                        SetInletManufacture(CurrInlet.Manufacturer, ref strManufacturer);

                        InputEditStrBuilder.AppendFormat(" {0, -25}", Convert.ToString(strManufacturer));

                        strTemp = CurrInlet.PartNumber.Length > 0 ? CurrInlet.PartNumber : "-"; // escaped in the file only, the model keeps its part number; "-" keeps the column of an empty one
                        // Spaces become underscores so a part number such as "AB 12" is written as
                        // the single token "AB_12". Double quotes are replaced with the class's
                        // m_DoubleQuote text. The "-" placeholder for an empty number is not
                        // touched.
                        if (CurrInlet.PartNumber.Length > 0)
                        {
                            strTemp = strTemp.Replace(" ", "_");
                            strTemp = strTemp.Replace("\"", m_DoubleQuote);
                        }

                        //3. Manufac. Part No.
                        InputEditStrBuilder.AppendFormat(" {0, -16}", Convert.ToString(strTemp));

                        //4 No. Of Inlet     
                        InputEditStrBuilder.AppendFormat(" {0, -10}", Convert.ToString(CurrInlet.NumberOfInlets));

                        //5. Inlet Type
                        SetInletType(CurrInlet.Type, ref strInletTypeVal);

                        // strInletTypeVal is filled by SetInletType, which covers seven INLET_TYPE
                        // values; any other value repeats the prior inlet's text.
                        InputEditStrBuilder.AppendFormat(" {0, -16}", strInletTypeVal);

                        //6. Inlet Location
                        if (INLET_LOCATION.ON_GRADE == CurrInlet.Location)
                        {
                            // Only ON_GRADE and ON_SAG set a location keyword.
                            strInletLocation = "ONGRADE";
                        }
                        else if (INLET_LOCATION.ON_SAG == CurrInlet.Location)
                        {
                            strInletLocation = "ONSAG";
                        }

                        // For any other Location value, strInletLocation still holds the previous
                        // inlet's keyword, or the empty string if no inlet has set it yet, which
                        // gives a blank 10-character field.
                        InputEditStrBuilder.AppendFormat(" {0, -10}", strInletLocation.ToString());

                        //7. Combination Type
                        SetCombinationInletType(CurrInlet.CombinationType
                            , ref strCombinationType);

                        // SetCombinationInletType assigns only for CURB_OPENING_AND_GRATE and
                        // SLOTTED_DRAIN_AND_GRATE. Any other value leaves strCombinationType as it
                        // was.
                        InputEditStrBuilder.AppendFormat(" {0, -20}", strCombinationType);


                        //8. CurbOpen & Grate Type
                        SetCurbOpeningAndGrateType(CurrInlet.CurbOpeningAndGrateType
                            , ref strCurbGrateType);

                        // SetCurbOpeningAndGrateType assigns only for EQUAL_LENGTH and SWEEPER,
                        // with the same carry-over for other values.
                        InputEditStrBuilder.AppendFormat(" {0, -14}", strCurbGrateType);

                        //9. Grate Cloging Factor
                        InputEditStrBuilder.AppendFormat(" {0, -9}", CurrInlet.PhysicalProps.GrateCloggingFactor.ToString());

                        //10. K                        
                        if (CurrInlet.Manufacturer == INLET_MANUFACTURE.NEENAH_FOUNDARY)
                        {
                            // The K column is written only when the manufacturer is
                            // NEENAH_FOUNDARY, so other rows end after the clogging factor and
                            // have nine columns instead of ten. This branch requires
                            // InletSpecification to be a NeenahInlet.
                            InputEditStrBuilder.AppendFormat(" {0, -8}", (CurrInlet.InletSpecification as NeenahInlet).KFactor.ToString());
                        }
                        


                        // Ends the row. Rows are separated only by line ends; no terminator token
                        // is written.
                        InputEditStrBuilder.AppendLine();
                    }
                } // External for loop ends

                // Writes the builder's accumulated text, then an empty line that separates this
                // section from the next one.
                AInpStreamWriter.WriteLine(InputEditStrBuilder);
                AInpStreamWriter.WriteLine("");

            }
            catch
            {
                // A bare throw keeps the original exception and stack trace. The builder is
                // discarded, so none of this section's rows reach the stream.
                throw;
            }
        }

        // This method sets Manufacturer of inlet
        private void SetInletManufacture(INLET_MANUFACTURE InletManufacturerType
            , ref string InletManufacture)
        {
            try
            {
                // Compares against each of seven INLET_MANUFACTURE values in turn. Some keywords
                // differ from the enum spelling, for example NEENAH_FOUNDARY is written as
                // "NEENAH_FOUNDRY" and MAX_CAPTURE_CUTOFF as "MAXIMUM_CAPTURE_CUTOFF". No match
                // means no assignment.
                if (INLET_MANUFACTURE.FHWA_HEC_22 == InletManufacturerType)
                {
                    InletManufacture = "FHWA_HEC-22_GENERIC";

                }
                else if (INLET_MANUFACTURE.MAX_CAPTURE_CUTOFF == InletManufacturerType)
                {
                    InletManufacture = "MAXIMUM_CAPTURE_CUTOFF";

                }
                else if (INLET_MANUFACTURE.GUTTER_FLOW_CURVE == InletManufacturerType)
                {
                    InletManufacture = "GUTTER_FLOW_CAPTURE_CURVE";

                }
                else if (INLET_MANUFACTURE.GUTTER_DEPTH_CURVE == InletManufacturerType)
                {
                    InletManufacture = "GUTTER_DEPTH_CAPTURE_CURVE";

                }
                else if (INLET_MANUFACTURE.NEENAH_FOUNDARY == InletManufacturerType)
                {
                    InletManufacture = "NEENAH_FOUNDRY";

                }
                else if (INLET_MANUFACTURE.CALTRANS == InletManufacturerType)
                {
                    InletManufacture = "CALTRANS";

                }
                else if (INLET_MANUFACTURE.FDOT == InletManufacturerType)
                {
                    InletManufacture = "FDOT";
                }
            }
            catch
            {
                throw;
            }
        }

        // This method sets inlet type
        private void SetInletType(INLET_TYPE CurrInletType, ref string InletType)
        {
            try
            {
                // Maps INLET_TYPE to the file keyword. GRATE_RECTANGULAR becomes "GRATE_INLET",
                // MEDIAN_DITCH becomes "MEDIAN_INLET" and NONE becomes "NONE_INLET". A value
                // outside these seven leaves the caller's string unchanged.
                if (INLET_TYPE.COMBINATIONAL == CurrInletType)
                {
                    InletType = "COMB_INLET";
                }
                else if (INLET_TYPE.CURB_OPENING == CurrInletType)
                {
                    InletType = "CURBOPEN_INLET";

                }
                else if (INLET_TYPE.GRATE_CIRCULAR == CurrInletType)
                {
                    InletType = "GRATE_INLET_CIRCULAR";

                }
                else if (INLET_TYPE.GRATE_RECTANGULAR == CurrInletType)
                {
                    InletType = "GRATE_INLET";

                }
                else if (INLET_TYPE.MEDIAN_DITCH == CurrInletType)
                {
                    InletType = "MEDIAN_INLET";

                }
                else if (INLET_TYPE.NONE == CurrInletType)
                {
                    InletType = "NONE_INLET";

                }
                else if (INLET_TYPE.SLOTTED_DRAIN == CurrInletType)
                {
                    InletType = "SLOTTEDDRAIN_INLET";
                }
            }
            catch
            {
                throw;
            }

        }

        // THis method sets the combination
        private void SetCombinationInletType(INLET_COMBINATION_TYPE InletCombinationType, ref string CombinationType)
        {
            try
            {
                // Two independent tests; at most one can match because they compare the same
                // value. SLOTTED_DRAIN_AND_GRATE is written as "CURB_SLOTTED_DRAIN".
                if (InletCombinationType == INLET_COMBINATION_TYPE.CURB_OPENING_AND_GRATE)
                {
                    CombinationType = "CURB_OPENING_GRATE";

                }

                if (InletCombinationType == INLET_COMBINATION_TYPE.SLOTTED_DRAIN_AND_GRATE)
                {
                    CombinationType = "CURB_SLOTTED_DRAIN";
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// EQUAL_LENGTH is written as "EQUI_LENGTH_INLET" and SWEEPER as "SWEEPER_INLET". Every
        /// other value leaves the ref string as the caller passed it.
        /// </summary>
        private void SetCurbOpeningAndGrateType(INLET_CURB_OPENING_AND_GRATE_TYPE CurrCurbOpeningAndGrateType, ref string CurbOpeningAndGrateType)
        {
            try
            {
                if (INLET_CURB_OPENING_AND_GRATE_TYPE.EQUAL_LENGTH == CurrCurbOpeningAndGrateType)
                {
                    CurbOpeningAndGrateType = "EQUI_LENGTH_INLET";
                }

                if (INLET_CURB_OPENING_AND_GRATE_TYPE.SWEEPER == CurrCurbOpeningAndGrateType)
                {
                    CurbOpeningAndGrateType = "SWEEPER_INLET";
                }
            }
            catch
            {
                throw;
            }
        }

        //This method wrties the Caltrans Specification
        private void WriteCaltrans(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            // Builds the CALTRANS section with one row for every inlet. Inlets whose specification
            // is a CaltransInlet get their part ID, structure length and width, with a zero value
            // written as "*". Every other inlet gets "*" in all three columns, so in the file a
            // zero and a missing specification look the same.
            Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.CaltransInlet CurrCaltrans = null;
            string strTemp = string.Empty;
            string strRowType = string.Empty;
            string strSpacer = ";;";
            StringBuilder InputEditStrBuilder = null;
            Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet CurrInlet;

            // The heading row is 12 + 17 + 17 + 11 = 57 characters wide. Data rows start with a
            // 14-character label field ("  " plus 12), so their values begin two characters to the
            // right of their headings.
            string strToFrom = "{0, -12} {1, -16} {2, -16} {3, -10}";

            // Line one of Inlet Table (0 0 0 0)
            string[] arrLine1 = new string[] {";;"
                                            , "Manufac."
                                            , "Structure"
                                            , "Structure"};
            string[] arrLine2 = new string[] {";;Name"
                                                , "Part ID"
                                                , "Length"
                                                , "Width"
                                                };
            try
            {
                InputEditStrBuilder = new StringBuilder();
                WriteSectionTag(AINP.AINP_SECTIONS.CALTRANS.ToString(), AInpStreamWriter);

                InputEditStrBuilder.AppendFormat(strToFrom, arrLine1);
                InputEditStrBuilder.AppendLine();
                InputEditStrBuilder.AppendFormat(strToFrom, arrLine2);
                InputEditStrBuilder.AppendLine();
                // Two 57-character heading rows with two-character line ends give 118 characters;
                // half of that is 59, so the rule is ";;" and 57 dashes.
                strSpacer = strSpacer.PadRight((InputEditStrBuilder.Length / 2), '-');
                InputEditStrBuilder.Append(strSpacer);
                InputEditStrBuilder.AppendLine();

                foreach (Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet gNode in CurrDoc.GetNodes(Autodesk.SOLLETRO.Data.NODE_TYPE.INLET))
                {
                    if (gNode is Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet)
                    {
                        CurrInlet = (Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet)gNode;

                        // The as-cast yields null for any specification that is not a
                        // CaltransInlet, and the else branch handles those inlets.
                        CurrCaltrans = (CurrInlet.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.CaltransInlet);
                        if (CurrCaltrans != null)
                        {
                            // ManufacturePartID is formatted directly rather than through
                            // Convert.ToString. A value of 0 is written as "*".
                            InputEditStrBuilder.AppendFormat("  {0, -12}", CurrInlet.Label);
                            //Part Id
                            if (CurrCaltrans.ManufacturePartID == 0)
                                InputEditStrBuilder.AppendFormat(" {0, -16}", "*");
                            else
                                InputEditStrBuilder.AppendFormat(" {0, -16}", CurrCaltrans.ManufacturePartID);

                            //Structure Length
                            if (CurrCaltrans.StructureLength == 0)
                                InputEditStrBuilder.AppendFormat(" {0, -16}", "*");
                            else
                                InputEditStrBuilder.AppendFormat(" {0, -16}", Convert.ToString(CurrCaltrans.StructureLength));

                            //Structure Width
                            if (CurrCaltrans.StructureWidth == 0)
                                InputEditStrBuilder.AppendFormat(" {0, -10}", "*");
                            else
                                InputEditStrBuilder.AppendFormat(" {0, -10}", Convert.ToString(CurrCaltrans.StructureWidth));

                            InputEditStrBuilder.AppendLine();
                        }
                        else
                        {
                            // Keeps the column count of non-Caltrans inlets equal to the Caltrans
                            // rows, with "*" in each of the three value columns.
                            InputEditStrBuilder.AppendFormat("  {0, -12}", CurrInlet.Label);
                            InputEditStrBuilder.AppendFormat(" {0, -16}", "*");
                            InputEditStrBuilder.AppendFormat(" {0, -16}", "*");
                            InputEditStrBuilder.AppendFormat(" {0, -10}", "*");

                            InputEditStrBuilder.AppendLine();
                        }
                    }
                } // External for loop ends
                // Writes the section body followed by a blank separator line, as in the other
                // section writers.
                AInpStreamWriter.WriteLine(InputEditStrBuilder);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                throw;
            }
        }

        //This method wrties the Grate Specification
        private void WriteGrate(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            // Builds the GRATE section with one row per inlet. The Manufacturer value decides
            // where the grate and curb values come from. CALTRANS, FHWA_HEC_22 and NEENAH_FOUNDARY
            // read the specification object's own property groups. MAX_CAPTURE_CUTOFF and the
            // default case read the inlet's GrateProp and CurbSlottedDrainProp. FDOT mixes the two
            // sources. The grate clogging factor always comes from PhysicalProps.
            Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.CaltransInlet CurrCaltrans = null;
            Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FHWAGenericInlet CurrFHWA = null;
            NeenahInlet CurrNeenah = null;
            Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FDOTInlet fdotInlet = null;
            string strTemp = string.Empty;
            string strRowType = string.Empty;
            string strSpacer = ";;";
            StringBuilder InputEditStrBuilder = null;
            Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet CurrInlet;
            Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.GRATEPROPERTIES CurrGrateProperty;
            Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.CURB_SLOTTED_DRAIN_PROERTIES currCurbSlottedProperty;

            // The heading row is 13 + 26 + 17 + 11 + 18 + 17 + 18 + 18 + 9 = 147 characters wide.
            // Rows start with a 15-character label field ("  " plus 13), so their values sit two
            // characters right of the headings.
            string strToFrom = "{0, -13} {1, -25} {2, -16} {3, -10} {4, -17} {5, -16} {6, -17} {7, -17} {8, -8}";

            // Line one of Inlet Table (0 0 0 0)
            string[] arrLine1 = new string[] {";;"
            , "Grate"
            , "Grate"
            , "Grate"
            , "Grate"
            , "CurbOpening"
            , "CurbOpening"
            , "CurbOpening"
            , "Option"
                                                };

            string[] arrLine2 = new string[] {";;Name"
                                                ,"Type"
                                                ,"Length"
                                                ,"Width"
                                                ,"Clogg.Fact."
                                                ,"Clogg.Fact."
                                                ,"Length"
                                                ,"Height"
                                                ,"len/Clog"
            };
            try
            {
                InputEditStrBuilder = new StringBuilder();
                // Write Section # 2
                WriteSectionTag(AINP.AINP_SECTIONS.GRATE.ToString(),

                                AInpStreamWriter);

                InputEditStrBuilder.AppendFormat(strToFrom, arrLine1);
                InputEditStrBuilder.AppendLine();
                InputEditStrBuilder.AppendFormat(strToFrom, arrLine2);
                InputEditStrBuilder.AppendLine();
                // The rule's length is half of the two heading rows plus line ends: (149+149)/2 =
                // 149 with two-character newlines, which is ";;" and 147 dashes.
                strSpacer = strSpacer.PadRight((InputEditStrBuilder.Length / 2), '-');
                InputEditStrBuilder.Append(strSpacer);
                InputEditStrBuilder.AppendLine();

                foreach (Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet gNode in CurrDoc.GetNodes(Autodesk.SOLLETRO.Data.NODE_TYPE.INLET))
                {
                    // The braces that follow are a plain block, not a condition, so every inlet
                    // returned by GetNodes produces a row.
                    CurrInlet = gNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet;
                    {
                        InputEditStrBuilder.AppendFormat("  {0, -13}", CurrInlet.Label);
                        // Each named case assumes InletSpecification is the class matching its
                        // manufacturer, because it reads that object's members without a null
                        // check.
                        switch (CurrInlet.Manufacturer)
                        {

                            case INLET_MANUFACTURE.CALTRANS:
                                CurrCaltrans = (CurrInlet.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.CaltransInlet);
                                //Grate Type
                                InputEditStrBuilder.AppendFormat(" {0, -25}", Convert.ToString(CurrCaltrans.GrateProps.GrateType));

                                //Grate Length
                                InputEditStrBuilder.AppendFormat(" {0, -16}", Convert.ToString(CurrCaltrans.GrateProps.GrateLength));

                                //Grate Width/Diameter
                                InputEditStrBuilder.AppendFormat(" {0, -10}", Convert.ToString(CurrCaltrans.GrateProps.GrateWidthDia));

                                //Grate Clogging Factor 
                                InputEditStrBuilder.AppendFormat(" {0, -17}", Convert.ToString(CurrInlet.PhysicalProps.GrateCloggingFactor));

                                //Curb Clogging Factor 
                                InputEditStrBuilder.AppendFormat(" {0, -16}", Convert.ToString(CurrCaltrans.CurbProps.CloggingFactor));

                                //Curb Opening Length
                                InputEditStrBuilder.AppendFormat(" {0, -17}", Convert.ToString(CurrCaltrans.CurbProps.OpeningLength));

                                //Curb Opening Height
                                InputEditStrBuilder.AppendFormat(" {0, -17}", Convert.ToString(CurrCaltrans.CurbProps.OpeningHeight));

                                // The "len/Clog" option column is written as "1" when
                                // IsCloggingFactor is true and "0" otherwise.
                                InputEditStrBuilder.AppendFormat(" {0, -8}", CurrCaltrans.CurbProps.IsCloggingFactor ? "1" : "0");
                                break;

                            case INLET_MANUFACTURE.FHWA_HEC_22:
                                CurrFHWA = (CurrInlet.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FHWAGenericInlet);
                                // GRATE PROPERTIES
                                InputEditStrBuilder.AppendFormat(" {0, -25}", Convert.ToString(CurrFHWA.GrateProps.GrateType));

                                //Grate Length
                                InputEditStrBuilder.AppendFormat(" {0, -16}", Convert.ToString(CurrFHWA.GrateProps.GrateLength));

                                //Grate Width/Diameter
                                InputEditStrBuilder.AppendFormat(" {0, -10}", Convert.ToString(CurrFHWA.GrateProps.GrateWidthDia));

                                //Grate Clogging Factor 
                                InputEditStrBuilder.AppendFormat(" {0, -17}", Convert.ToString(CurrInlet.PhysicalProps.GrateCloggingFactor));
                                // The curb clogging factor comes from the FHWA specification's
                                // CurbProps, while the grate clogging factor on the line above
                                // comes from the inlet's PhysicalProps.
                                InputEditStrBuilder.AppendFormat(" {0, -16}", Convert.ToString(CurrFHWA.CurbProps.CloggingFactor));

                                //Curb Opening Length
                                InputEditStrBuilder.AppendFormat(" {0, -17}", Convert.ToString(CurrFHWA.CurbProps.OpeningLength));

                                //Curb Opening Height
                                InputEditStrBuilder.AppendFormat(" {0, -17}", Convert.ToString(CurrFHWA.CurbProps.OpeningHeight));

                                InputEditStrBuilder.AppendFormat(" {0, -8}", CurrFHWA.CurbProps.IsCloggingFactor ? "1" : "0");
                                break;
                            case INLET_MANUFACTURE.NEENAH_FOUNDARY:
                                // The Neenah specification keeps its curb values in
                                // CurbSlottedProps instead of CurbProps. The three curb columns
                                // and the option flag are read from there.
                                CurrNeenah = (CurrInlet.InletSpecification as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.NeenahInlet);
                                //Grate Type
                                InputEditStrBuilder.AppendFormat(" {0, -25}", Convert.ToString(CurrNeenah.GrateProps.GrateType));

                                //Grate Length
                                InputEditStrBuilder.AppendFormat(" {0, -16}", Convert.ToString(CurrNeenah.GrateProps.GrateLength));

                                //Grate Width/Diameter
                                InputEditStrBuilder.AppendFormat(" {0, -10}", Convert.ToString(CurrNeenah.GrateProps.GrateWidthDia));

                                //Grate Clogging Factor 
                                InputEditStrBuilder.AppendFormat(" {0, -17}", Convert.ToString(CurrInlet.PhysicalProps.GrateCloggingFactor));

                                //Curb Clogging Factor 
                                InputEditStrBuilder.AppendFormat(" {0, -16}", Convert.ToString(CurrNeenah.CurbSlottedProps.CloggingFactor));

                                //Curb Opening Length
                                InputEditStrBuilder.AppendFormat(" {0, -17}", Convert.ToString(CurrNeenah.CurbSlottedProps.OpeningLength));

                                //Curb Opening Height
                                InputEditStrBuilder.AppendFormat(" {0, -17}", Convert.ToString(CurrNeenah.CurbSlottedProps.OpeningHeight));

                                InputEditStrBuilder.AppendFormat(" {0, -8}", CurrNeenah.CurbSlottedProps.IsCloggingFactor ? "1" : "0");
                                break;

                            //Curb and Grate Properties will be there for SWEEPER                           
                            case INLET_MANUFACTURE.MAX_CAPTURE_CUTOFF:
                                // This case reads values stored on the inlet itself rather than on
                                // a specification object, and its option column is always "0".
                                CurrGrateProperty = CurrInlet.GrateProp;
                                currCurbSlottedProperty = CurrInlet.CurbSlottedDrainProp;

                                //Grate Type
                                InputEditStrBuilder.AppendFormat(" {0, -25}", Convert.ToString(CurrGrateProperty.GrateType));

                                //Grate Length
                                InputEditStrBuilder.AppendFormat(" {0, -16}", Convert.ToString(CurrGrateProperty.GrateLength));

                                //Grate Width/Diameter
                                InputEditStrBuilder.AppendFormat(" {0, -10}", Convert.ToString(CurrGrateProperty.GrateWidthDia));

                                //Grate Clogging Factor 
                                InputEditStrBuilder.AppendFormat(" {0, -17}", Convert.ToString(CurrInlet.PhysicalProps.GrateCloggingFactor));



                                //Curb Clogging Factor 
                                InputEditStrBuilder.AppendFormat(" {0, -16}", Convert.ToString(currCurbSlottedProperty.CloggingFactor));

                                //Curb Opening Length
                                InputEditStrBuilder.AppendFormat(" {0, -17}", Convert.ToString(currCurbSlottedProperty.OpeningLength));

                                //Curb Opening Height
                                InputEditStrBuilder.AppendFormat(" {0, -17}", Convert.ToString(currCurbSlottedProperty.OpeningHeight));

                                InputEditStrBuilder.AppendFormat(" {0, -8}", "0");
                                break;

                            case INLET_MANUFACTURE.FDOT:
                                // The grate type comes from the inlet's GrateProp, while grate
                                // length and width come from the FDOTInlet's own GrateLength and
                                // GrateWidth. The curb columns use the FDOT specification's
                                // CurbProps.
                                fdotInlet = CurrInlet.InletSpecification as  FDOTInlet;
                                //Grate Type
                                InputEditStrBuilder.AppendFormat(" {0, -25}", Convert.ToString(CurrInlet.GrateProp.GrateType));

                                //Grate Length
                                InputEditStrBuilder.AppendFormat(" {0, -16}", Convert.ToString(fdotInlet.GrateLength));

                                //Grate Width/Diameter
                                InputEditStrBuilder.AppendFormat(" {0, -10}", Convert.ToString(fdotInlet.GrateWidth));

                                //Grate Clogging Factor 
                                InputEditStrBuilder.AppendFormat(" {0, -17}", Convert.ToString(CurrInlet.PhysicalProps.GrateCloggingFactor));

                                //Curb Clogging Factor 
                                InputEditStrBuilder.AppendFormat(" {0, -16}", Convert.ToString(fdotInlet.CurbProps.CloggingFactor));

                                //Curb Opening Length
                                InputEditStrBuilder.AppendFormat(" {0, -17}", Convert.ToString(fdotInlet.CurbProps.OpeningLength));

                                //Curb Opening Height
                                InputEditStrBuilder.AppendFormat(" {0, -17}", Convert.ToString(fdotInlet.CurbProps.OpeningHeight));

                                InputEditStrBuilder.AppendFormat(" {0, -8}", fdotInlet.CurbProps.IsCloggingFactor ? "1" : "0");
                                break;
                            default:

                                // Covers GUTTER_FLOW_CURVE, GUTTER_DEPTH_CURVE and any other
                                // manufacturer value, using the inlet's own grate and
                                // curb/slotted-drain properties. The specification is also cast to
                                // FHWAGenericInlet here, but only to supply the option flag.
                                CurrGrateProperty = CurrInlet.GrateProp;
                                currCurbSlottedProperty = CurrInlet.CurbSlottedDrainProp;
                                CurrFHWA = (CurrInlet.InletSpecification as FHWAGenericInlet);

                                //Grate Type
                                InputEditStrBuilder.AppendFormat(" {0, -25}", Convert.ToString(CurrGrateProperty.GrateType));

                                //Grate Length
                                InputEditStrBuilder.AppendFormat(" {0, -16}", Convert.ToString(CurrGrateProperty.GrateLength));

                                //Grate Width/Diameter
                                InputEditStrBuilder.AppendFormat(" {0, -10}", Convert.ToString(CurrGrateProperty.GrateWidthDia));

                                //Grate Clogging Factor 
                                InputEditStrBuilder.AppendFormat(" {0, -17}", Convert.ToString(CurrInlet.PhysicalProps.GrateCloggingFactor));



                                //Curb Clogging Factor 
                                InputEditStrBuilder.AppendFormat(" {0, -16}", Convert.ToString(currCurbSlottedProperty.CloggingFactor));

                                //Curb Opening Length
                                InputEditStrBuilder.AppendFormat(" {0, -17}", Convert.ToString(currCurbSlottedProperty.OpeningLength));

                                //Curb Opening Height
                                InputEditStrBuilder.AppendFormat(" {0, -17}", Convert.ToString(currCurbSlottedProperty.OpeningHeight));
                                // The option column is written only when the specification is an
                                // FHWAGenericInlet. Otherwise the row ends after the curb opening
                                // height and has eight value columns instead of nine.
                                if (CurrFHWA != null)
                                    InputEditStrBuilder.AppendFormat(" {0, -8}", CurrFHWA.CurbProps.IsCloggingFactor == true ? "1" : "0");
                                break;
                        }
                        // Closes the row for every case, including rows whose option column was
                        // omitted.
                        InputEditStrBuilder.AppendLine();

                    }
                } // External for loop ends

                // Writes the collected GRATE table and a blank line.
                AInpStreamWriter.WriteLine(InputEditStrBuilder);
                AInpStreamWriter.WriteLine("");

            }
            catch
            {
                throw;
            }
        }

        //This method wrties the Gutter Specification
        private void WriteGutter(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            // Builds the GUTTER section. An inlet whose RoadwayGutterProps hash code equals -1 is
            // skipped. Every other inlet gets seven columns: label, roadway longitudinal slope,
            // roadway cross slope, Manning roughness, gutter cross slope, gutter width and gutter
            // depression.
            string strTemp = string.Empty;
            string strRowType = string.Empty;
            string strSpacer = ";;";
            StringBuilder InputEditStrBuilder = null;
            Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet CurrInlet;
            // Data rows use the same widths as the headings after a 13-character label field ("  "
            // plus 11), so the columns line up. Each heading row is 117 characters wide, and the
            // rule comes to ";;" plus 117 dashes with two-character line ends.
            string strToFrom = "{0, -13} {1, -25} {2, -17} {3, -10} {4, -17} {5, -19} {6, -10}";

            // Line one of Inlet Table (0 0 0 0)
            string[] arrLine1 = new string[] {";;"
                                                , "Roadway"
                                                , "Roadway"
                                                , "Roadway"
                                                , "Gutter"
                                                , "Gutter"
                                                , "Gutter"
          };
            string[] arrLine2 = new string[] {";;Name"
                                                , "Long.Slope"
                                                , "CrossSlope"
                                                , "Manning"
                                                , "CrossSlope"
                                                , "Width"
                                                , "Depression"
            };
            try
            {
                InputEditStrBuilder = new StringBuilder();
                // Write Section # 2
                WriteSectionTag(AINP.AINP_SECTIONS.GUTTER.ToString(), AInpStreamWriter);

                InputEditStrBuilder.AppendFormat(strToFrom, arrLine1);
                InputEditStrBuilder.AppendLine();
                InputEditStrBuilder.AppendFormat(strToFrom, arrLine2);
                InputEditStrBuilder.AppendLine();
                strSpacer = strSpacer.PadRight((InputEditStrBuilder.Length / 2), '-');
                InputEditStrBuilder.Append(strSpacer);
                InputEditStrBuilder.AppendLine();

                foreach (Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet gNode in CurrDoc.GetNodes(Autodesk.SOLLETRO.Data.NODE_TYPE.INLET))
                {
                    CurrInlet = gNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet;

                    // Rows are filtered only by this hash code comparison; no other property is
                    // checked before writing.
                    if (!(CurrInlet.RoadwayGutterProps.GetHashCode() == -1))
                    {

                        InputEditStrBuilder.AppendFormat("  {0, -11}", CurrInlet.Label);

                        // RoadwaySlope fills the "Long.Slope" column and RodwayCrossSlope fills
                        // the roadway "CrossSlope" column.
                        InputEditStrBuilder.AppendFormat(" {0, -25}", Convert.ToString(CurrInlet.RoadwayGutterProps.RoadwaySlope));

                        InputEditStrBuilder.AppendFormat(" {0, -17}", Convert.ToString(CurrInlet.RoadwayGutterProps.RodwayCrossSlope));

                        InputEditStrBuilder.AppendFormat(" {0, -10}", Convert.ToString(CurrInlet.RoadwayGutterProps.ManningRoughness));

                        InputEditStrBuilder.AppendFormat(" {0, -17}", Convert.ToString(CurrInlet.RoadwayGutterProps.GutterCrossSlope));

                        InputEditStrBuilder.AppendFormat(" {0, -19}", Convert.ToString(CurrInlet.RoadwayGutterProps.GutterWidth));

                        InputEditStrBuilder.AppendFormat(" {0, -10}", Convert.ToString(CurrInlet.RoadwayGutterProps.GutterDepression));

                        InputEditStrBuilder.AppendLine();
                    }

                } // External for loop ends

                AInpStreamWriter.WriteLine(InputEditStrBuilder);
                AInpStreamWriter.WriteLine("");

            }
            catch
            {
                throw;
            }
        }

        //This method wrties the MedianInlet Specification
        private void WriteMedianInlet(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            // Builds the MEDIANINLET section. Every inlet gets a row regardless of its type: its
            // type keyword from SetInletType, then the channel slope, bottom width, left and right
            // side slopes and Manning roughness from MedianDitchProps.
            string strTemp = string.Empty;
            string strRowType = string.Empty;
            string strSpacer = ";;";
            string strInletTypeVal = string.Empty;
            StringBuilder InputEditStrBuilder = null;
            Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet CurrInlet;

            // Length Specification
            string strToFrom = "{0, -13} {1, -16} {2, -24} {3, -16} {4, -12} {5, -16} {6, -9}";

            // Line one of Inlet Table (0 0 0 0)
            string[] arrLine1 = new string[] {";;"
                                                , "Inlet"
                                                , "Channel"
                                                , "Channel"
                                                ,"Left"
                                                ,"Right"
                                                ,"Mannings"
            };
            // Both heading arrays hold seven entries for placeholders {0}..{6}.
            string[] arrLine2 = new string[] {";;Name"
                                                , "Type"
                                                , "Long.Slope"
                                                , "BottomWidth"
                                                ,"SideSlope"
                                                ,"SideSlope"
                                                ,"Roughness"
        };
            try
            {
                InputEditStrBuilder = new StringBuilder();
                // Write Section # 2
                WriteSectionTag(AINP.AINP_SECTIONS.MEDIANINLET.ToString(), AInpStreamWriter);

                InputEditStrBuilder.AppendFormat(strToFrom, arrLine1);
                InputEditStrBuilder.AppendLine();
                InputEditStrBuilder.AppendFormat(strToFrom, arrLine2);
                InputEditStrBuilder.AppendLine();
                strSpacer = strSpacer.PadRight((InputEditStrBuilder.Length / 2), '-');
                InputEditStrBuilder.Append(strSpacer);
                InputEditStrBuilder.AppendLine();

                foreach (Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet gNode in CurrDoc.GetNodes(Autodesk.SOLLETRO.Data.NODE_TYPE.INLET))
                {
                    CurrInlet = gNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.Inlet;
                    // The label field is 15 characters wide ("  " plus 13) against a 13-character
                    // heading column, so the values start two characters right of their headings.
                    InputEditStrBuilder.AppendFormat("  {0, -13}", CurrInlet.Label);

                    // strInletTypeVal is declared outside the loop, so an INLET_TYPE that
                    // SetInletType does not map repeats the previous inlet's keyword.
                    SetInletType(CurrInlet.Type, ref strInletTypeVal);

                    InputEditStrBuilder.AppendFormat(" {0, -16}", strInletTypeVal);
                    InputEditStrBuilder.AppendFormat(" {0, -24}", Convert.ToString(CurrInlet.MedianDitchProps.ChannelSlope));

                    InputEditStrBuilder.AppendFormat(" {0, -16}", Convert.ToString(CurrInlet.MedianDitchProps.ChannelBottomWidth));

                    InputEditStrBuilder.AppendFormat(" {0, -12}", Convert.ToString(CurrInlet.MedianDitchProps.LeftSideSlope));

                    InputEditStrBuilder.AppendFormat(" {0, -16}", Convert.ToString(CurrInlet.MedianDitchProps.RightSideSlope));

                    InputEditStrBuilder.AppendFormat(" {0, -9}", Convert.ToString(CurrInlet.MedianDitchProps.ManningRoughness));
                    InputEditStrBuilder.AppendLine();

                } // External for loop ends

                AInpStreamWriter.WriteLine(InputEditStrBuilder);
                AInpStreamWriter.WriteLine("");

            }
            catch
            {
                throw;
            }
        }

        // Write Diverter
        private void WriteCoefficientDivider(SSADocument CurrDoc, StreamWriter AInpStreamWriter)
        {
            // Builds the COEFFICIENT_DIVIDER section from FLOW_DIVERSION nodes rather than inlets.
            // A node whose DividerWeirProperties hash code equals -1 is skipped; every other node
            // gets its label, weir length and discharge coefficient.
            string strTemp = string.Empty;
            string strRowType = string.Empty;
            string strSpacer = ";;";
            StringBuilder InputEditStrBuilder = null;
            Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FlowDiversion CurrInlet;


            // Lenght Specification
            string strToFrom = "{0, -18} {1, -12} {2, 1}";

            // Line one of Inlet Table (0 0 0 0)
            string[] arrLine1 = new string[] {";;"
                                                , "Weir"
                                                , "Weir"
            };
            // Each heading row is 18 + 13 + 6 = 37 characters wide. The last placeholder, "{2,
            // 1}", is right-aligned to a width of 1, which adds no padding to any non-empty text.
            string[] arrLine2 = new string[] {";;Name"
                                                , "Length"
                                                , "Coeff"
        };
            try
            {
                InputEditStrBuilder = new StringBuilder();
                // Write Section # 2
                WriteSectionTag(AINP.AINP_SECTIONS.COEFFICIENT_DIVIDER.ToString(), AInpStreamWriter);

                InputEditStrBuilder.AppendFormat(strToFrom, arrLine1);
                InputEditStrBuilder.AppendLine();
                InputEditStrBuilder.AppendFormat(strToFrom, arrLine2);
                InputEditStrBuilder.AppendLine();
                strSpacer = strSpacer.PadRight((InputEditStrBuilder.Length / 2), '-');
                InputEditStrBuilder.Append(strSpacer);
                InputEditStrBuilder.AppendLine();

                // The typed foreach casts each FLOW_DIVERSION item to FlowDiversion, so the
                // as-cast below repeats a conversion that has already taken place.
                foreach (Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FlowDiversion gNode in CurrDoc.GetNodes(Autodesk.SOLLETRO.Data.NODE_TYPE.FLOW_DIVERSION))
                {
                    CurrInlet = gNode as Autodesk.SOLLETRO.SSA.Data.Hydraulics.Nodes.FlowDiversion;

                    if (!(CurrInlet.DividerWeirProperties.GetHashCode() == -1))
                    {
                        // Two spaces plus a width of 16 make the label field 18 characters wide,
                        // the same as the heading column.
                        InputEditStrBuilder.AppendFormat("  {0, -16}", CurrInlet.Label);

                        // The length field is 14 characters wide ("  " plus 12) against 13 in the
                        // heading row, so the coefficient starts one character further right than
                        // its heading.
                        InputEditStrBuilder.AppendFormat("  {0, -12}", Convert.ToString(CurrInlet.DividerWeirProperties.Length));

                        // A positive alignment of 1 right-justifies within one character, so the
                        // coefficient is written at its full length with no padding.
                        InputEditStrBuilder.AppendFormat("  {0, 1}", Convert.ToString(CurrInlet.DividerWeirProperties.DischargeCofficent));

                        InputEditStrBuilder.AppendLine();
                    }
                } // External for loop ends

                // Writes the table and a blank separator line.
                AInpStreamWriter.WriteLine(InputEditStrBuilder);
                AInpStreamWriter.WriteLine("");
            }
            catch
            {
                // Rethrows unchanged, so none of this section's rows reach the stream.
                throw;
            }
        }
        #endregion AInp Methods


    }
}
