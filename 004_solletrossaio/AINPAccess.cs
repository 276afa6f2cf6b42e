using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Autodesk.SOLLETRO.SSA.Data;

namespace Autodesk.SOLLETRO.SSA.IO
{
    /// <summary>
    /// Reading of the .ainp file: the fields the pieces share, <see cref="Read"/> and the parser that fills m_AINPData.
    /// </summary>
    public partial class AINPAccess
    {
        #region Fields

        /// <summary> Data lines of the .ainp file keyed by AINP_SECTIONS; null for a section the file does not hold. </summary>
        private Hashtable m_AINPData = new Hashtable();
        /// <summary> Sections written by Write (INP, AINP or SIMULATION). </summary>
        private AINP.SECTION_WRITING_MODE m_SectionWritingMode = AINP.SECTION_WRITING_MODE.AINP;
        /// <summary> Temporary folder passed to Write. </summary>
        private string m_TempPath = string.Empty;
        /// <summary> Version of the project file, read from [VERSION]. </summary>
        private string m_SPFVersion = string.Empty;
        /// <summary> Build of the product that wrote the file, read from [VERSION]. </summary>
        private string m_BuildVersion = string.Empty;
        /// <summary> Escape written in place of a double quote inside a quoted value. </summary>
        private string m_DoubleQuote = "''";

        #endregion Fields

        /// <summary>
        /// Reads an .ainp file into the document.
        /// </summary>
        /// <param name="Document">Document that receives the data</param>
        /// <param name="AInpFilepath">.ainp file to read</param>
        /// <returns>Result code of the read</returns>
        public READ_ERROR_CODES Read(SSADocument Document, string AInpFilepath)
        {
            Autodesk.SOLLETRO.SSA.Data.Utils.SetThreadCulture(Thread.CurrentThread);
            if (!File.Exists(AInpFilepath))
                return READ_ERROR_CODES.FILE_NOT_PRESENT;
            try
            {
                ReadAINPFile(AInpFilepath);
                // A file with no recognized section is invalid. A recognized section with no data
                // lines still counts.
                if (m_AINPData.Count <= 0)
                    return READ_ERROR_CODES.INVALID_FILE;
                if (!ConvertToSSAEntities(Document))
                    return READ_ERROR_CODES.UNHANDLED_EXCEPTION;
            }
            catch
            {
                // Any exception from reading or conversion becomes this result code and is never
                // rethrown to the caller.
                return READ_ERROR_CODES.UNHANDLED_EXCEPTION;
            }
            return READ_ERROR_CODES.SUCCESS;
        }

        /// <summary>
        /// Splits the file into its [SECTION] tables. A line starting with ";;" is a column header; the text of
        /// lines starting with one ";" becomes the Description of the data line that follows.
        /// </summary>
        /// <param name="AInpFilepath">.ainp file to read</param>
        private void ReadAINPFile(string AInpFilepath)
        {
            List<SECTION_PARAMETERS> CurrSection = null;
            StringBuilder Description = new StringBuilder();
            string TrimLine = string.Empty;
            // Each read starts from an empty table, so no sections carry over from an earlier
            // file.
            m_AINPData = new Hashtable();

            foreach (string Line in File.ReadAllLines(AInpFilepath, Encoding.Default))
            {
                TrimLine = Line.Trim();
                // ";;" header lines are dropped before the single ";" test below, so they never
                // become part of a Description.
                if (TrimLine.Length == 0 || TrimLine.StartsWith(";;"))
                    continue;
                if (TrimLine.StartsWith("[") && TrimLine.EndsWith("]"))
                {
                    // A name not found in AINP_SECTIONS (a case-sensitive match) leaves
                    // CurrSection null, so that section's data lines are dropped until the next
                    // known section. Pending description text is cleared either way.
                    string SectionName = TrimLine.Substring(1, TrimLine.Length - 2).Trim();
                    CurrSection = null;
                    Description.Length = 0;
                    if (Enum.IsDefined(typeof(AINP.AINP_SECTIONS), SectionName))
                    {
                        CurrSection = new List<SECTION_PARAMETERS>();
                        // A repeated section header replaces the earlier list, so only the last
                        // occurrence of a section is kept.
                        m_AINPData[(AINP.AINP_SECTIONS)Enum.Parse(typeof(AINP.AINP_SECTIONS), SectionName)] = CurrSection;
                    }
                    continue;
                }
                if (TrimLine.StartsWith(";"))
                {
                    // Consecutive ";" lines are joined with "\n". The text after the ";" is kept
                    // as is, including any leading space.
                    if (Description.Length > 0)
                        Description.Append("\n");
                    Description.Append(TrimLine.Substring(1));
                    continue;
                }
                if (CurrSection == null)
                    continue;
                SECTION_PARAMETERS Parameters = new SECTION_PARAMETERS();
                Parameters.Description = Description.ToString();
                // The untrimmed line is stored. Clearing the description afterwards ties it to
                // this one data line only.
                Parameters.Line = Line;
                CurrSection.Add(Parameters);
                Description.Length = 0;
            }
        }
    }
}
