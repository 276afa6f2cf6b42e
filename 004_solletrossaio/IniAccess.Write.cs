using System.Text;
using System.IO;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.IO {
    /// <summary>
    /// The .INI file access class.
    /// Used to persist data in SSA.INI file
    /// </summary>
    public partial class IniAccess {
        //**************************************************************************************
        // Public Methods
        //**************************************************************************************
        /// <summary>
        /// Write out the ini data to the default "SSA.ini" file
        /// </summary>
        /// <returns></returns>
        public WRITE_ERROR_CODES Write() {
            string iniFile = string.Empty;
            try 
            {
                // AllUserPath is joined with no separator added, so it must already end with one;
                // "C:\Data\" gives "C:\Data\SSA.ini".
                iniFile = SSADocument.AllUserPath + "SSA.ini";

                //write ini file
                if (File.Exists(iniFile)) {
                    // Any earlier file is removed so nothing from a previous save survives before
                    // the section tags become the first lines.
                    File.Delete(iniFile);
                }
                //write existing section tags first
                File.WriteAllLines(iniFile, INI_SECTION_TAGS);

                //flush to file
                WriteINIEntities();
            } 
            catch 
            {
                throw;
            }

            // SUCCESS is reached only when every step finished; failures surface as exceptions,
            // not codes.
            return WRITE_ERROR_CODES.SUCCESS;
        }        

        //**************************************************************************************
        // Writing Methods
        //**************************************************************************************
        /// <summary>
        /// Write everything to .INI file
        /// </summary>
        private void WriteINIEntities() {
            try {
                // Each writer runs in this fixed order after the section tags are on disk; an
                // exception from any one stops the rest and reaches the caller of Write.
                WriteLabels();
                WriteRainfallDesigner();
                WriteUKHydrology();
                WriteCurbAndGutterData();
                WriteDefIDFData();
                WriteAvailablePipeSizes();
                WriteDefaults();
                WriteMainFormData();
                WriteMRU();
            } catch {
                throw;
            }
        }

        /// <summary>
        /// Writes all stored section tags to the .INI File
        /// </summary>
        private void WriteAllSectionTagsToFile() {
            //each section is separated by a new line
            StringBuilder sb = new StringBuilder();
            StreamWriter sw = new StreamWriter(m_IniFilePath);

            try {
                string sectionTag;
                for ( int i = 0; i < INI_SECTION_TAGS.Length; i++ ) {
                    sectionTag = INI_SECTION_TAGS[i];
                    // Each tag gets its own line, so tags "[A]" and "[B]" give "[A]", newline,
                    // "[B]", newline.
                    sb.Append(sectionTag);
                    sb.AppendLine();    //new line after each entry
                }

                sw.Write(sb);
                sw.Close();                
            } catch {
                throw;
            } finally {
                sw.Close();
            }
        }
    }
}
