/*
 * Links STM files and the project document through COM. An import builds a fresh document,
 * optionally seeded from an existing STM_Project.spf, runs the STM importer, then writes the INP
 * file and, only if that succeeds, the AINP file and the import log. An export reads an SPF file,
 * optionally loads result data into it, and hands it to STMExport. The COM methods return plain
 * Int32 or Boolean values.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.SOLLETRO.SSA.Data;
using System.IO;
using Autodesk.SOLLETRO.SSA.STMInterop;
using Autodesk.SOLLETRO.Utils;

namespace Autodesk.SOLLETRO.SSA.IO
{
    /// <summary>
    /// COM interface derived from IUnknown rather than IDispatch, so COM clients call it through
    /// its vtable and cannot late-bind by name.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStmAccess
    {
        Int32 ImportSTMFile(string STMFilePath,string DrawingFilePath, string AINPPath, string INPPath, Boolean IsUpdateDoc);
        Boolean ExportSTMFile(String SPFFilePath,String STMFilePath, string OutputResultPath);
    }

    /// <summary>
    /// With ClassInterfaceType.None, COM sees only the IStmAccess members, so the overloads that
    /// take an SSADocument are reachable only from managed code.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("SOLLETRO.STMAccess")]
    public class StmAccess : IStmAccess
    {
        /// <summary>
        /// Managed overload for callers that already hold a document; it returns the importer's
        /// result unchanged and writes no files.
        /// </summary>
        public bool ImportSTMFile(string STMFilePath,SSADocument SSADocument, bool IsUpdateDoc)
        {
            bool importStatus = false;
            STMInterop.STMInterop STMImport = new STMInterop.STMInterop();
            importStatus = STMImport.ImportSTMFile(STMFilePath, SSADocument, IsUpdateDoc);
            return importStatus;
        }

        /// <summary>
        /// COMvisible method used to Import STM file and create INP and AINP files.
        /// </summary>
        public Int32 ImportSTMFile(string STMFilePath,string DrawingFilePath, string AINPPath, string INPPath, bool IsUpdateDoc)
        {


            InpAccess input;
            WRITE_ERROR_CODES Comp_InputStatus;

            AINPAccess ainpFile;

            // In update mode the new document is first loaded from "STM_Project.spf" in the AINP
            // folder; for example, an AINPPath of C:\work\a.ainp reads C:\work\STM_Project.spf. If
            // that read fails, the method returns INVALID_INPUT before any import runs.
            SSADocument SSADocument = new SSADocument();
            SpfAccess SpfFile = new SpfAccess();
            STMInterop.STMInterop STMImport = new STMInterop.STMInterop();

            if (IsUpdateDoc)
            {
                SPF_READ_ERROR_CODES ReadStatus = SpfFile.ReadSpfFile(SSADocument,Path.Combine(Path.GetDirectoryName(AINPPath), "STM_Project.spf"));

                if (ReadStatus != SPF_READ_ERROR_CODES.SUCCESS)
                {
                    return ((int)IMPORT_STATUS.INVALID_INPUT);
                }
            }

            // Clears the log before the import, so the log file written after the AINP step holds
            // entries from this import.
            STMInteropLog.Clear();
            bool Status = false;

            Status = STMImport.ImportSTMFile(STMFilePath, DrawingFilePath, SSADocument, IsUpdateDoc);

            string swmmFilePath;

            if (Status)
            {
                input = new InpAccess();

                swmmFilePath = STMImport.CurrentDocument.DocTempPath + "\\STMProjectFile.stm";

                //Creating INP file
                Comp_InputStatus = input.Write(STMImport.CurrentDocument, INPPath, INP.WRITING_MODE.DEFAULT, AINP.SECTION_WRITING_MODE.INP);

                // The AINP file is written only after the INP write succeeds. When the INP write
                // fails, its code is returned and no AINP file or log is produced.
                if (Comp_InputStatus == WRITE_ERROR_CODES.SUCCESS)
                {
                    ainpFile = new AINPAccess();

                    //Creating AINP File
                    Comp_InputStatus = ainpFile.Write(STMImport.CurrentDocument, AINPPath, Path.GetDirectoryName(AINPPath) + "\\", AINP.SECTION_WRITING_MODE.AINP);

                    // The log is written whatever the AINP write returned, and that AINP status
                    // becomes the method's result.
                    STMInteropLog.WriteLogFile(STMImport.CurrentDocument, STMFilePath, Path.GetDirectoryName(AINPPath));

                    // One Int32 carries either a WRITE_ERROR_CODES value (0 for success) or
                    // IMPORT_STATUS.INVALID_INPUT from the other branches.
                    return ((Int32)Comp_InputStatus);
                }

                else
                {
                    return ((Int32)Comp_InputStatus);
                }
             
            }
            else
            {
                return ((int)IMPORT_STATUS.INVALID_INPUT);
            }
        }
        
        /// <summary>
        /// Exports the given document to an STM file
        /// </summary>
        public WRITE_ERROR_CODES ExportSTMFile(SSADocument CurrSSADocument, string STMFilepath)
        {
            WRITE_ERROR_CODES status;

            STMInterop.STMExport STMExportIE = new STMInterop.STMExport();

            // 005 declares its own WRITE_ERROR_CODES with the same members and numbers as this one
            status = (WRITE_ERROR_CODES)STMExportIE.ExportSTMFile(CurrSSADocument, STMFilepath);

            return (status);
        }
        
        /// <summary>
        /// Returns false if the SPF file does not exist, if it cannot be read, or if the export
        /// reports anything other than SUCCESS.
        /// </summary>
        public Boolean ExportSTMFile(String SPFFilePath, String STMFilePath, string OutputResultPath)
        {

            if (!File.Exists(SPFFilePath))
            {
                return false;
            }

            WRITE_ERROR_CODES status;

            SSADocument SSADocument = new SSADocument();
            SpfAccess SPFFile = new SpfAccess();

            if (SPFFile.ReadSpfFile(SSADocument, SPFFilePath) == SPF_READ_ERROR_CODES.SUCCESS)
            {
                // An empty OutputResultPath skips result loading, so IsAnalysisPerformed keeps
                // whatever value the SPF read left.
                if( OutputResultPath != string.Empty)
                {
                    SolutionAccess solutionAccess = new SolutionAccess();
                    // A failed result load does not stop the export; the document is still
                    // exported, but with IsAnalysisPerformed set to false.
                    if(solutionAccess.LoadResultsToDocument(SSADocument, OutputResultPath))
                    {
                        
                        SSADocument.IsAnalysisPerformed = true;
                    }
                    else
                    {
                        SSADocument.IsAnalysisPerformed=false;
                    }
                }

                status = ExportSTMFile(SSADocument, STMFilePath);
                                

                if (status == WRITE_ERROR_CODES.SUCCESS)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

    }
}
