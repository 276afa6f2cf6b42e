/*
 * Imports a database job into an in-memory document through UUDMInterop and exposes that step to
 * COM callers. The imported document is then written as an INP file and, only if that succeeds, as
 * an AINP file. The returned integer is either a write status or an import status, so callers must
 * read it against both enums.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.SOLLETRO.SSA.Data;
using System.IO;
using Autodesk.SOLLETRO.SSA.UUDMInterop;
using Autodesk.SOLLETRO.Utils;


namespace Autodesk.SOLLETRO.SSA.IO
{
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITopobaseAccess
    {
        /// <summary>
        /// Returns a WRITE_ERROR_CODES value cast to Int32, or IMPORT_STATUS.INVALID_INPUT when the
        /// import fails.
        /// </summary>
        Int32 ImportTopobaseData(String DbType, String SafeConnString, String Password, String DGUID, Int64 JobID, String TbUserName, String AINPPath, String INPPath, IntPtr hWnd);
    }
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("SOLLETRO.TopobaseAccess")]
    public class TopobaseAccess : ITopobaseAccess
    {
        public Int32 ImportTopobaseData(String DbType, String SafeConnString, String Password, String DGUID, Int64 JobID, String TbUserName, String AINPPath, String INPPath,IntPtr hWnd)
        {
            InpAccess input;
            WRITE_ERROR_CODES Comp_InputStatus;
           
            AINPAccess ainpFile;
            

            UUDMInterop.UUDMInterop UUDMImport = new UUDMInterop.UUDMInterop();
            UUDMImport.SetMainWindow(hWnd);
            if (UUDMImport.ImportTopobaseDB(DbType, SafeConnString, Password, DGUID, JobID, TbUserName))
            {
                input = new InpAccess();

                //Creating INP file
                Comp_InputStatus = input.Write(UUDMImport.CurrentDocument, INPPath, INP.WRITING_MODE.DEFAULT, AINP.SECTION_WRITING_MODE.INP);

                // The AINP file is written only after a successful INP write; otherwise the
                // failing INP code is returned.
                if (Comp_InputStatus == WRITE_ERROR_CODES.SUCCESS)
                {
                    // The AINP write gets the AINP path's directory plus a trailing backslash, so
                    // C:\jobs\a.ainp gives C:\jobs\, and its status is returned unchanged.
                    ainpFile = new AINPAccess();

                    //Creating AINP File
                    Comp_InputStatus = ainpFile.Write(UUDMImport.CurrentDocument, AINPPath, Path.GetDirectoryName(AINPPath) + "\\", AINP.SECTION_WRITING_MODE.AINP);
                    return ((Int32)Comp_InputStatus);
                }

                else
                {
                    return ((Int32)Comp_InputStatus);
                }
            }

            else
            {
                // A failed import writes no files.
                return ((int)IMPORT_STATUS.INVALID_INPUT);
            }
        }
    }
}
