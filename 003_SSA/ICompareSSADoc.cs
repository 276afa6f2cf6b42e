using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Autodesk.SOLLETRO.SSA.Data.Compare
{
	/// <summary>
	/// Interface for the Compare SSA Document.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ICompareSSADoc
	{
		/// <summary>
		/// Gets the List of the Updated Data
		/// </summary>
		ChangeDataCollection ListUpdatedData { get; }

		/// <summary>
		/// Compares two files.
		/// </summary>
		/// <param name="PreviousSpfPath">The Path of the Previous SPF File.</param>
		/// <param name="ExistingSpfPath">The Path of the Existing SPF File.</param>
		/// <param name="TempPath">The Temp Path</param>
		/// <param name="ProjectMode">The Depth/Elevation Option.</param>
		/// <returns>true if the process succeded.</returns>
		bool Compare(string PreviousSpfPath, string ExistingSpfPath, string TempPath, PROJECT_MODE ProjectMode);

		/// <summary>
		/// Gets the change report.
		/// </summary>
		/// <returns>The change report.</returns>
		string GetReport();


        ///<summary>
        ///Write the Report on the given output file
        ///</summary>
        /// <param name="OutputFilePath">The path to the output file</param>
        void WriteReport(string OutputFilePath);
        }
}
