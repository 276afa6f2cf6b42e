/*
 * Reads an EPA SWMM .inp text file into an SSA document in two passes. ReadINPFile first sorts the
 * file's data lines by their bracketed section headers into m_INPData, keeping the ";" comment
 * text that precedes each line. ConvertToSSAEntities then passes each section's list to its import
 * method, in an order set by its calls rather than by the file. m_INPData is the state the two
 * passes share, so the conversion needs ReadINPFile to have run first, and each Read rebuilds it.
 * Read is the entry point and turns the exceptions the passes throw into READ_ERROR_CODES values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.IO.INP;

using System.Text;


namespace Autodesk.SOLLETRO.SSA.IO
{
    public partial class InpAccess
    {
        /// <summary>
        /// The data lines of the .inp file read last, one List of SECTION_PARAMETERS per INP_SECTIONS key (null = section absent).
        /// </summary>
        private Hashtable m_INPData = null;
        /// <summary>
        /// The section writing mode of the current Write.
        /// </summary>
        private AINP.SECTION_WRITING_MODE m_SectionWritingMode;
        /// <summary>
        /// The format provider for the dates written to the .inp file.
        /// </summary>
        private IFormatProvider m_Provider = CultureInfo.InvariantCulture;

        /// <summary>
        /// Reads an EPA SWMM .inp file into the given document.
        /// </summary>
        /// <param name="Document">SSA Document</param>
        /// <param name="INPFile">.inp file path</param>
        /// <returns>File read enum values</returns>
        public READ_ERROR_CODES Read(SSADocument Document, string INPFile)
        {
            // File.Exists also returns false for a null or malformed path and for a directory, so
            // all of these report FILE_NOT_PRESENT instead of throwing.
            if (!File.Exists(INPFile))
                return READ_ERROR_CODES.FILE_NOT_PRESENT;
            try
            {
                // Both passes run inside this try, so the parsing errors thrown by any import
                // method are mapped to an error code below.
                ReadINPFile(INPFile);
                // A false result means no recognised section header was found, so the file is
                // rejected even though it could be read.
                if (!ConvertToSSAEntities(Document))
                    return READ_ERROR_CODES.INVALID_FILE;
            }
            catch (Exception ex) when (ex is IndexOutOfRangeException || ex is FormatException || ex is ArgumentException || ex is OverflowException || ex is InvalidCastException)
            {
                // These exception types are the ones that malformed values tend to raise, such as
                // a missing column or a number that will not parse, so they are reported as an
                // invalid file and not as a crash.
                return READ_ERROR_CODES.INVALID_FILE;
            }
            catch
            {
                // Every other exception, including an IOException when the file is locked or
                // removed after the File.Exists check, ends up here.
                return READ_ERROR_CODES.UNHANDLED_EXCEPTION;
            }
            // Success is reported only when both passes ran without throwing and at least one
            // known section was found.
            return READ_ERROR_CODES.SUCCESS;
        }

        /// <summary>
        /// Splits the .inp file into its [SECTION] blocks and keeps their data lines in m_INPData.
        /// The ";" comment lines before a data line become its Description, ";;" lines are headings.
        /// </summary>
        /// <param name="INPFile">.inp file path</param>
        private void ReadINPFile(string INPFile)
        {
            // It stays null until the first recognised header, so data lines before any header, or
            // under an unknown header, are dropped.
            List<SECTION_PARAMETERS> currSection = null;
            StringBuilder description = new StringBuilder();
            // SECTION_PARAMETERS is assigned field by field without new, which only compiles for a
            // struct, so each Add stores a copy and reusing this one variable is harmless.
            SECTION_PARAMETERS param;
            string line;
            string name;

            m_INPData = new Hashtable();
            // Decoding uses the platform's default encoding, so how non-ASCII names and comments
            // come out depends on the machine.
            foreach (string fileLine in File.ReadAllLines(INPFile, Encoding.Default))
            {
                // Tabs become spaces and the ends are trimmed, so indented headers and comments
                // are still recognised, and every stored Line is already trimmed.
                line = fileLine.Replace('\t', ' ').Trim();
                if (line.StartsWith("["))
                {
                    // For example, "[ Junctions ]" becomes "JUNCTIONS". Only the outer brackets
                    // are trimmed, so text after the closing bracket, as in "[JUNCTIONS] ;x",
                    // leaves a name that matches no section, and that section's lines are skipped.
                    name = line.Trim('[', ']').Trim().ToUpper();
                    // Clearing the description here keeps comments from one section from attaching
                    // to the first line of the next.
                    currSection = null;
                    description.Length = 0;
                    // Enum.IsDefined compares names case-sensitively, which is why the name was
                    // upper-cased first.
                    if (Enum.IsDefined(typeof(INP_SECTIONS), name))
                    {
                        INP_SECTIONS section = (INP_SECTIONS)Enum.Parse(typeof(INP_SECTIONS), name);
                        // A repeated header adds to the list the earlier one created and does not
                        // replace it. A header with no data lines still leaves an empty list.
                        if (m_INPData[section] == null)
                            m_INPData[section] = new List<SECTION_PARAMETERS>();
                        currSection = (List<SECTION_PARAMETERS>)m_INPData[section];
                    }
                }
                else if (line.Length == 0 || line.StartsWith(";;"))
                {
                    // Blank lines and ";;" headings do not reset the description, so a ";" comment
                    // followed by a blank line still belongs to the next data line.
                    continue;
                }
                else if (line.StartsWith(";"))
                {
                    // Several ";" lines are joined with "\n". For example, ";first" then ";
                    // second" gives "first\n second", with the space after the semicolon kept.
                    if (description.Length > 0)
                        description.Append("\n");
                    description.Append(line.Substring(1));
                }
                else if (currSection != null)
                {
                    // An inline ";" comment at the end of a data line is not stripped and stays
                    // part of Line.
                    param.Line = line;
                    param.Description = description.ToString();
                    currSection.Add(param);
                    // Resetting here makes a comment block apply only to the single data line
                    // right after it.
                    description.Length = 0;
                }
            }
        }

        /// <summary>
        /// Dispatches each section present in m_INPData to its import method, in this fixed order,
        /// and returns false when nothing was parsed.
        /// </summary>
        private bool ConvertToSSAEntities(SSADocument Document)
        {
            try
            {
                // An empty file, or one with no known headers, leaves the table empty and is
                // reported as invalid. One known header, even an empty one, is enough to pass.
                if (m_INPData == null || m_INPData.Count == 0)
                    return false;

                // The Hashtable indexer returns null for an absent key, so this null check is how
                // a missing section is detected and its import skipped.
                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.TITLE]) != null)
                    ImportTitle(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.TITLE]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.OPTIONS]) != null)
                    ImportOptions(Document, ((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.OPTIONS]));

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.JUNCTIONS]) != null)
                    ImportJunctions(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.JUNCTIONS]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.AQUIFERS]) != null)
                    ImportAquifers(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.AQUIFERS]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.POLLUTANTS]) != null)
                    ImportPollutants(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.POLLUTANTS]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.TIMESERIES]) != null)
                    ImportTimeSeries(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.TIMESERIES]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.CURVES]) != null)
                    ImportCurves(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.CURVES]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.PATTERNS]) != null)
                    ImportPatterns(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.PATTERNS]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.RAINGAGES]) != null)
                    ImportRaingages(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.RAINGAGES]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.SNOWPACKS]) != null)
                    ImportSnowpacks(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.SNOWPACKS]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.TRANSECTS]) != null)
                    ImportIrregularXSections(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.TRANSECTS]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.EVAPORATION]) != null)
                    ImportEvaporations(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.EVAPORATION]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.TEMPERATURE]) != null)
                    ImportTemperatures(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.TEMPERATURE]);

                // LANDUSES, BUILDUP and WASHOFF share one import method, which tells them apart by
                // the section name string passed in.
                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.LANDUSES]) != null)
                    ImportPollutantLandType(Document, INP_SECTIONS.LANDUSES.ToString(), (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.LANDUSES]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.BUILDUP]) != null)
                    ImportPollutantLandType(Document, INP_SECTIONS.BUILDUP.ToString(), (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.BUILDUP]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.WASHOFF]) != null)
                    ImportPollutantLandType(Document, INP_SECTIONS.WASHOFF.ToString(), (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.WASHOFF]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.OUTFALLS]) != null)
                    ImportOutfalls(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.OUTFALLS]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.DIVIDERS]) != null)
                    ImportDividers(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.DIVIDERS]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.STORAGE]) != null)
                    ImportStorageNode(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.STORAGE]);
                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.DIV_INL_PROPS]) != null)
                    ImportDivInlets(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.DIV_INL_PROPS]);
                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.PUMPS]) != null)
                    ImportPumps(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.PUMPS]);
                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.ORIFICES]) != null)
                    ImportOrifices(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.ORIFICES]);
                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.WEIRS]) != null)
                    ImportWeirs(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.WEIRS]);
                // The COORDINATES list goes along with OUTLETS and is null when the file has no
                // COORDINATES section.
                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.OUTLETS]) != null)
                    ImportOutlets(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.OUTLETS], (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.COORDINATES]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.SUBCATCHMENTS]) != null)
                    ImportSubbasins(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.SUBCATCHMENTS]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.SUBAREAS]) != null)
                    ImportSubareas(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.SUBAREAS]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.INFILTRATION]) != null)
                    ImportInfiltration(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.INFILTRATION]);
                
                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.GROUNDWATER]) != null)
                    ImportGrdWaterAquiferAssignmet(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.GROUNDWATER]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.TREATMENT]) != null)
                    ImportTreatments(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.TREATMENT]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.HYDROGRAPHS]) != null)
                    ImportHydrographs(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.HYDROGRAPHS]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.INFLOWS]) != null)
                    ImportInflows(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.INFLOWS]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.DWF]) != null)
                    ImportDWF(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.DWF]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.RDII]) != null)
                    ImportRDII(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.RDII]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.CONTROLS]) != null)
                    ImportControls(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.CONTROLS]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.CONDUITS]) != null)
                    ImportConduits(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.CONDUITS]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.LOSSES]) != null)
                    ImportLosses(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.LOSSES]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.ROADLINKS]) != null)
                    ImportRoadlinks(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.ROADLINKS]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.XSECTIONS]) != null)
                    ImportXSection(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.XSECTIONS]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.COVERAGES]) != null)
                    ImportCoverages(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.COVERAGES]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.LOADINGS]) != null)
                    ImportLoadings(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.LOADINGS]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.MAP]) != null)
                    ImportMap(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.MAP]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.POLYGONS]) != null)
                    ImportPolygons(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.POLYGONS]);

                // COORDINATES is read again here on its own, after the other sections have been
                // imported.
                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.COORDINATES]) != null)
                    ImportCoordinates(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.COORDINATES]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.VERTICES]) != null)
                    ImportVertices(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.VERTICES]);

                if (((List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.REPORT]) != null)
                    ImportReport(Document, (List<SECTION_PARAMETERS>)m_INPData[INP_SECTIONS.REPORT]);

            }
            catch
            {
                // Rethrowing unchanged lets Read's exception filters decide whether the file is
                // invalid or the error is unhandled.
                throw;
            }

            // This is reached only when every import call in the try returned normally.
            return true;
        }

        /// <summary>
        /// Builds the document title from the TITLE section's data lines, one line each.
        /// </summary>
        private void ImportTitle(SSADocument CurrDoc, List<SECTION_PARAMETERS> ListData)
        {
            // ";" comment lines in TITLE were stored as descriptions and ";;" lines were dropped,
            // so neither appears in the title.
            StringBuilder sb = new StringBuilder();
            try
            {
                // The lines are already trimmed, so leading indentation in the title is lost.
                foreach (SECTION_PARAMETERS obj in ListData)
                {
                    sb.Append(obj.Line);
                    // Each line is followed by Environment.NewLine, so the title ends with a line
                    // break. A TITLE header with no lines gives an empty title.
                    sb.AppendLine();
                }
                CurrDoc.Title = sb.ToString();
            }
            catch
            {
                // Any failure goes up to ConvertToSSAEntities and from there to Read.
                throw;
            }
        }

    }
}
