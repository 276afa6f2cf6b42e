/*
 * Holds application-wide option flags as static fields. The static constructor sets every flag to
 * true through InitDefaults before the class is first used.
 */
using System;

namespace Autodesk.SOLLETRO.SSA.Data
{
    /// <summary>
    /// General Options for the studio application    
    /// </summary>
    public class GeneralOptions
    {
        public static Boolean IsConfirmDelete;
        public static Boolean IsAutoBackupFile;
        public static Boolean IsAutoOpenLastProject;
        public static Boolean IsDisplayConnectToHelp;
        public static Boolean IsDispalyConnectFromToHelp;

        /// <summary>
        /// Runs once per application domain, so a flag changed later keeps its new value for the
        /// rest of the process.
        /// </summary>
        static GeneralOptions()
        {

            InitDefaults();
        }

        private static void InitDefaults()
        {
            IsAutoBackupFile = true;
            IsAutoOpenLastProject = true;
            IsConfirmDelete = true;
            IsDisplayConnectToHelp = true;
            IsDispalyConnectFromToHelp = true;
        }

    }
}
