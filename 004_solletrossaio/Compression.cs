using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.IO.Properties;
using ICSharpCode.SharpZipLib.Zip;

namespace Autodesk.SOLLETRO.SSA.IO
{
    /// <summary>
    /// Makes and extracts the zip files of the product: the .spf project file, which holds the model's .inp and
    /// .ainp under the .spf file's own name, and the solution file, which holds the analysis result files and
    /// the project summary (SolutionAccess).
    /// </summary>
    [ComVisible(false)]
    public class Compression
    {
        /// <summary>
        /// Writes the document's .inp and .ainp into the temp folder and zips them into the .spf file.
        /// </summary>
        /// <param name="Document">Document to write</param>
        /// <param name="TargetFile">.spf file to make</param>
        /// <param name="TempPath">Folder for the .inp and .ainp written on the way</param>
        /// <param name="OverWrite">Replace the target file when it exists</param>
        /// <returns>Result code of the zip</returns>
        public ZIP_WRITE_ERROR_CODES MakeSPF(SSADocument Document, string TargetFile, string TempPath, bool OverWrite)
        {
            // Target and document are checked before anything is written, so a refused call leaves
            // the temp folder and any existing target untouched.
            ZIP_WRITE_ERROR_CODES TargetCheck = CheckTarget(Document, TargetFile, OverWrite);
            if (TargetCheck != ZIP_WRITE_ERROR_CODES.SUCCESS)
                return TargetCheck;
            if (string.IsNullOrEmpty(TempPath))
                return ZIP_WRITE_ERROR_CODES.DIR_NOT_PRESENT;
            try
            {
                if (!Directory.Exists(TempPath))
                    Directory.CreateDirectory(TempPath);
                // The content files take the .spf file's name: target "D:\Jobs\Site.spf" with
                // TempPath "C:\Temp" gives "C:\Temp\Site.INP" and "C:\Temp\Site.AINP", and MakeZip
                // stores them under those bare names.
                string INPFile = Path.Combine(TempPath, Path.ChangeExtension(Path.GetFileName(TargetFile), "INP"));
                string AINPFile = Path.ChangeExtension(INPFile, "AINP");
                // The .ainp is written only when the .inp write returned SUCCESS; either failure
                // is reported as UNHANDLED_EXCEPTION, not as the writer's own code.
                if (new InpAccess().Write(Document, INPFile, INP.WRITING_MODE.DEFAULT, AINP.SECTION_WRITING_MODE.INP) != WRITE_ERROR_CODES.SUCCESS
                    || new AINPAccess().Write(Document, AINPFile, TempPath, AINP.SECTION_WRITING_MODE.AINP) != WRITE_ERROR_CODES.SUCCESS)
                    return ZIP_WRITE_ERROR_CODES.UNHANDLED_EXCEPTION;
                // Checked after both writers report SUCCESS, so a write that made no file ends as
                // CONTENT_FILE_MISSING instead of a zip without that file.
                if (!File.Exists(INPFile) || !File.Exists(AINPFile))
                    return ZIP_WRITE_ERROR_CODES.CONTENT_FILE_MISSING;
                return MakeZip(TargetFile, new string[] { INPFile, AINPFile }, null);
            }
            catch
            {
                // Exceptions from the writers and from MakeZip, including a failed replace of the
                // target, all end here.
                return ZIP_WRITE_ERROR_CODES.UNHANDLED_EXCEPTION;
            }
        }

        /// <summary>
        /// Extracts the files of an .spf file into a folder.
        /// </summary>
        /// <param name="ZipFilePath">.spf file</param>
        /// <param name="ExtractPath">Folder the files are written to (its path is joined to the file names as it is)</param>
        /// <returns>Result code of the extraction</returns>
        public ZIP_READ_ERROR_CODES ExtractSPF(string ZipFilePath, string ExtractPath)
        {
            return ExtractZip(ZipFilePath, ExtractPath);
        }

        /// <summary>
        /// Writes the document's project summary (SolutionAccess.RELOAD_INI_FILE_NAME) into its temp folder and zips
        /// it with the result files found there (the files SolutionAccess.LoadResultsToDocument reads) into the solution file.
        /// </summary>
        /// <param name="Document">Document whose results are zipped</param>
        /// <param name="TargetFile">Solution file to make</param>
        /// <param name="OverWrite">Replace the target file when it exists</param>
        /// <returns>Result code of the zip</returns>
        public ZIP_WRITE_ERROR_CODES MakeSolution(SSADocument Document, string TargetFile, bool OverWrite)
        {
            ZIP_WRITE_ERROR_CODES TargetCheck = CheckTarget(Document, TargetFile, OverWrite);
            if (TargetCheck != ZIP_WRITE_ERROR_CODES.SUCCESS)
                return TargetCheck;
            if (!Directory.Exists(Document.DocTempPath))
                return ZIP_WRITE_ERROR_CODES.DIR_NOT_PRESENT;
            try
            {
                string ReloadFile = Path.Combine(Document.DocTempPath, SolutionAccess.RELOAD_INI_FILE_NAME);
                // Removed first so that a summary left from an earlier run can never be zipped in
                // place of the one written now.
                if (File.Exists(ReloadFile))
                    File.Delete(ReloadFile);
                if (!new SolutionAccess().WriteProjectSummary(Document, ReloadFile))
                    return ZIP_WRITE_ERROR_CODES.CONTENT_FILE_MISSING;
                // The summary is always the first entry. The result files follow in the order
                // listed, and a type with no file in DocTempPath is left out without error.
                List<string> Files = new List<string>();
                Files.Add(ReloadFile);
                foreach (string ResultFile in new string[] { SolutionAccess.FILENAME_JUNCTIONS, SolutionAccess.FILENAME_OUTFALLS,
                    SolutionAccess.FILENAME_FLOWDIVERSIONS, SolutionAccess.FILENAME_INLETS, SolutionAccess.FILENAME_STORAGENODES,
                    SolutionAccess.FILENAME_PIPES_N_CHANNELS, SolutionAccess.FILENAME_XSECTIONS, SolutionAccess.FILENAME_OUTLETS,
                    SolutionAccess.FILENAME_ORIFICES, SolutionAccess.FILENAME_WEIRS, SolutionAccess.FILENAME_SUBBASINS })
                {
                    if (File.Exists(Path.Combine(Document.DocTempPath, ResultFile)))
                        Files.Add(Path.Combine(Document.DocTempPath, ResultFile));
                }
                // Resources.SolutionComment receives this assembly's name, its version and the
                // local time of zipping as format arguments 0, 1 and 2.
                AssemblyName Product = Assembly.GetExecutingAssembly().GetName();
                return MakeZip(TargetFile, Files.ToArray(), string.Format(Resources.SolutionComment, Product.Name, Product.Version, DateTime.Now));
            }
            catch
            {
                return ZIP_WRITE_ERROR_CODES.UNHANDLED_EXCEPTION;
            }
        }

        /// <summary>
        /// Extracts the files of a solution file into a folder.
        /// </summary>
        /// <param name="ZipFilePath">Solution file</param>
        /// <param name="ExtractPath">Folder the files are written to (joined to the file names as Path.Combine does,
        /// the way SolutionAccess reads them)</param>
        /// <returns>Result code of the extraction</returns>
        public ZIP_READ_ERROR_CODES ExtractSolution(string ZipFilePath, string ExtractPath)
        {
            // ExtractZip joins folder and entry name by plain concatenation, so a separator is
            // appended first: "C:\Out" becomes "C:\Out\", giving "C:\Out\<entry>". An empty path
            // is passed on for ExtractZip to reject.
            if (!string.IsNullOrEmpty(ExtractPath) && !ExtractPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                ExtractPath += Path.DirectorySeparatorChar;
            return ExtractZip(ZipFilePath, ExtractPath);
        }

        /// <summary>
        /// Checks the document and the target file of a zip to make: SUCCESS when the zip may be written.
        /// </summary>
        private ZIP_WRITE_ERROR_CODES CheckTarget(SSADocument Document, string TargetFile, bool OverWrite)
        {
            if (Document == null)
                return ZIP_WRITE_ERROR_CODES.EMPTY_DOCUMENT;
            if (string.IsNullOrEmpty(TargetFile))
                return ZIP_WRITE_ERROR_CODES.TARGET_PATH_MISSING;
            // An existing target with OverWrite false is refused before its folder is checked.
            if (File.Exists(TargetFile) && !OverWrite)
                return ZIP_WRITE_ERROR_CODES.FILE_ALREADY_PRESENT;
            // GetFullPath resolves a relative target against the current directory. The folder
            // must already exist, because it is never created here.
            if (!Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(TargetFile))))
                return ZIP_WRITE_ERROR_CODES.DIR_NOT_PRESENT;
            return ZIP_WRITE_ERROR_CODES.SUCCESS;
        }

        /// <summary>
        /// Zips the files under their own names into the target file, with an optional zip comment.
        /// </summary>
        private ZIP_WRITE_ERROR_CODES MakeZip(string TargetFile, string[] Files, string Comment)
        {
            // The zip is built as "<target>.tmp" in the target's folder and moved over the target
            // only when complete, so an existing target stays intact until then.
            string TempZip = TargetFile + ".tmp";
            using (ZipOutputStream ZipStream = new ZipOutputStream(File.Create(TempZip)))
            {
                // Level 9 is the strongest deflate compression.
                ZipStream.SetLevel(9);
                if (Comment != null)
                    ZipStream.SetComment(Comment);
                foreach (string CurrFile in Files)
                {
                    // A missing content file stops the zip with CONTENT_FILE_MISSING, and the
                    // target is then not replaced.
                    if (!File.Exists(CurrFile))
                        return ZIP_WRITE_ERROR_CODES.CONTENT_FILE_MISSING;
                    // Only the bare file name is stored, so the zip holds no folders.
                    ZipEntry Entry = new ZipEntry(Path.GetFileName(CurrFile));
                    // The entry keeps the file's own last write time, not the time of zipping.
                    Entry.DateTime = File.GetLastWriteTime(CurrFile);
                    ZipStream.PutNextEntry(Entry);
                    using (FileStream Source = File.OpenRead(CurrFile))
                    {
                        Source.CopyTo(ZipStream);
                    }
                    ZipStream.CloseEntry();
                }
            }
            // File.Move does not overwrite, so the old target is deleted first.
            if (File.Exists(TargetFile))
                File.Delete(TargetFile);
            File.Move(TempZip, TargetFile);
            return ZIP_WRITE_ERROR_CODES.SUCCESS;
        }

        /// <summary>
        /// Extracts every file entry of the zip to ExtractPath + entry name.
        /// </summary>
        private ZIP_READ_ERROR_CODES ExtractZip(string ZipFilePath, string ExtractPath)
        {
            // Checked before the extract folder is created, so a missing zip creates no folder.
            if (string.IsNullOrEmpty(ZipFilePath) || !File.Exists(ZipFilePath))
                return ZIP_READ_ERROR_CODES.FILE_NOT_PRESENT;
            if (string.IsNullOrEmpty(ExtractPath))
                return ZIP_READ_ERROR_CODES.WRONG_EXTRACT_PATH;
            try
            {
                if (!Directory.Exists(ExtractPath))
                    Directory.CreateDirectory(ExtractPath);
                using (ZipFile Zip = new ZipFile(ZipFilePath))
                {
                    foreach (ZipEntry Entry in Zip)
                    {
                        // Folder entries are skipped and each file lands directly in ExtractPath
                        // under its bare name. Entries with the same name therefore overwrite each
                        // other, and the last one stays.
                        if (!Entry.IsFile)
                            continue;
                        // File.Create replaces a file of the same name already in ExtractPath.
                        using (Stream Source = Zip.GetInputStream(Entry))
                        using (FileStream Target = File.Create(ExtractPath + Path.GetFileName(Entry.Name)))
                        {
                            Source.CopyTo(Target);
                        }
                    }
                }
            }
            catch (ZipException)
            {
                // ZipException covers a file that is not a readable zip.
                return ZIP_READ_ERROR_CODES.ZIP_INVALID;
            }
            catch (IOException)
            {
                // An IOException while creating the folder or a target file, such as a locked
                // file, is reported as WRONG_EXTRACT_PATH.
                return ZIP_READ_ERROR_CODES.WRONG_EXTRACT_PATH;
            }
            catch
            {
                return ZIP_READ_ERROR_CODES.UNHANDLED_EXCEPTION;
            }
            return ZIP_READ_ERROR_CODES.SUCCESS;
        }
    }
}
