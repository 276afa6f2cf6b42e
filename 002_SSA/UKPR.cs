using System;
using System.Runtime.InteropServices;
using Autodesk.SOLLETRO.SSA.Data;

namespace Autodesk.SOLLETRO.SSA.Data
{
    /// <summary>UK Point Rainfall Library.
    /// Access to the functionality of the UKPR.dll
    /// All Files position and Grid Numbers are int with in the UKPR.dll all Int are int32
    /// </summary>
    public class UKPRLink
    {
        /// <summary>Opens the Grid Files to allow access to rainfall information.
        /// If these have already been openned by this instance of the DLL the old entries are closed.
        /// The Filename parameters may be blank, however any value returned by the Sub_M6/Ret functions except from a blank M6 grid will be zero.
        /// If the filenames are the same, whether exact or not, the same handle will be returned each time.
        /// </summary>
        /// <param name="AR">IDFAreal grid file</param>
        /// <param name="WR">IDFWinter grid file</param>
        /// <param name="M6">M6Point grid file</param>
        /// <param name="RR">Ratio RainStorm grid file. Only required when UKPR is used in urban stormwater mode.  Not required when M6Point is used in urban stormwater mode.</param>
        /// <returns>Returns 0 to 3 depending upon which grid files have been opened</returns>
        [DllImport("ukpr.dll", CharSet = CharSet.Ansi)]
        public static extern int Load(string AR, string WR, string M6, string RR);
        /// <summary>Returns the value at a national grid reference.
        /// Simple Sample of double Use 
        /// SummerIDF1HourRain = UKPRLink.GetAt(M6.Handle, 130000, 350000)
        /// </summary>
        /// <param name="FileToUse">File from Load Func</param>
        [DllImport("ukpr.dll", CharSet = CharSet.Ansi)]
        public static extern double GetAt(int FileToUse, double XCorr, double YCorr);
    }
}
