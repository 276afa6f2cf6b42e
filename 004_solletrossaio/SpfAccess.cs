/*
 * Handles SPF project archives. Reading extracts the archive into the document's temp folder, then
 * loads the INP file and after it the AINP file, both named after the SPF file, into one document.
 * Writing checks the target folder and builds the archive with Compression.MakeSPF.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Autodesk.SOLLETRO.Utils;
using System.IO;
using Autodesk.SOLLETRO.SSA.Data;
namespace Autodesk.SOLLETRO.SSA.IO
{
    [ComVisible(false)]
    public class SpfAccess
    {
        public SPF_READ_ERROR_CODES ReadSpfFile(SSADocument Document, String FilePath)
        {
            string INPFile = string.Empty;
            string AINPFile = string.Empty;
            if (Document == null)
            {
                Document = new SSADocument();
            }
            // FilePath is set before extraction, so it stays set even when the read fails.
            Document.FilePath = FilePath;
            //extract the Zip to the document's temp directory
            ZIP_READ_ERROR_CODES status = new Compression().ExtractSPF(FilePath, Document.DocTempPath);
            if (status == ZIP_READ_ERROR_CODES.SUCCESS)
            {
                // The name is built by joining strings, not with Path.Combine, so DocTempPath must
                // end in a separator. For example, D:\p\Site.spf gives <DocTempPath>Site.INP.
                INPFile = Document.DocTempPath + Path.GetFileName(FilePath);
                INPFile = Path.ChangeExtension(INPFile, "INP");
                if (!File.Exists(INPFile))
                {
                    return SPF_READ_ERROR_CODES.INVALID_FILE;
                }
                //read Inp in extracted content and load it to the document
                InpAccess inp = new InpAccess();
                READ_ERROR_CODES Comp_lInPStatus = inp.Read(Document, INPFile);
                // This cast works by number; for example, READ_ERROR_CODES.INVALID_FILE (2)
                // becomes SPF_READ_ERROR_CODES.INVALID_FILE (2).
                if (Comp_lInPStatus != READ_ERROR_CODES.SUCCESS)
                    return (SPF_READ_ERROR_CODES)Comp_lInPStatus;

                 // The AINP file is read only after the INP read succeeds, and it loads into the
                 // same document on top of the INP content.
                 AINPFile = Document.DocTempPath+ Path.GetFileName(FilePath);
                AINPFile = Path.ChangeExtension(AINPFile, "AINP");
                if (!File.Exists(AINPFile))
                {
                    return SPF_READ_ERROR_CODES.INVALID_FILE;
                }
                //read AINP in extracted content and load it to the document
                AINPAccess ainp = new AINPAccess();
                READ_ERROR_CODES Comp_lAInPStatus = ainp.Read(Document, AINPFile);
                if (Comp_lAInPStatus != READ_ERROR_CODES.SUCCESS)
                    return (SPF_READ_ERROR_CODES)Comp_lAInPStatus;
                return SPF_READ_ERROR_CODES.SUCCESS;
            }
            else
            {
                // Every extraction failure, including a missing archive, is reported as
                // INVALID_FILE.
                return SPF_READ_ERROR_CODES.INVALID_FILE;
            }
        }

        public WRITE_ERROR_CODES WriteSpfFile(SSADocument Document, String FileTargetPath,string TempPath)
        {
            string lTargetDirectory = string.Empty;
            Compression lCompression = null;

            if (Document == null)
            {
                return WRITE_ERROR_CODES.EMPTY_DOCUMENT;
            }
            //extract the directory from the filepath and check for its existance
            lTargetDirectory = System.IO.Path.GetDirectoryName(FileTargetPath);
            // The target folder must already exist; this method does not create it.
            if (!Directory.Exists(lTargetDirectory))
            {
                return WRITE_ERROR_CODES.INVALID_DIRECTORY;
            }
            lCompression = new Compression();
            if (lCompression.MakeSPF(Document, FileTargetPath,TempPath, true) == ZIP_WRITE_ERROR_CODES.SUCCESS)
            {
                return WRITE_ERROR_CODES.SUCCESS;
            }
            // Any MakeSPF result other than SUCCESS is reported as UNHANDLED_EXCEPTION, so the
            // specific zip error is not passed on.
            return WRITE_ERROR_CODES.UNHANDLED_EXCEPTION;
        }


    }
}
