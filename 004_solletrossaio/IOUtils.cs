using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Autodesk.SOLLETRO.SSA.IO
{
    /// <summary>
    /// File helpers of the IO classes
    /// </summary>
    [ComVisible(false)]
    public static class IOUtils
    {
        /// <summary>
        /// Tells whether the file exists and can be opened for reading, or for reading and writing
        /// </summary>
        /// <param name="FilePath">File to check</param>
        /// <param name="CheckWriteAccess">True to require write access as well</param>
        /// <returns>True if the file exists and can be opened so; otherwise False</returns>
        public static bool IsValidFile(string FilePath, bool CheckWriteAccess)
        {
            // A null or empty path, or a missing file, gives false without any open attempt.
            if (string.IsNullOrEmpty(FilePath) || !File.Exists(FilePath))
            {
                return false;
            }
            try
            {
                // FileShare.ReadWrite lets the open succeed while other handles hold the file for
                // reading or writing. The stream is closed at once, so the answer holds only at
                // the time of the check.
                using (FileStream Stream = new FileStream(FilePath, FileMode.Open,
                    CheckWriteAccess ? FileAccess.ReadWrite : FileAccess.Read, FileShare.ReadWrite))
                {
                }
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
