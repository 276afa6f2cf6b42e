namespace Autodesk.SOLLETRO.SSA.IO
{
    /// <summary>
    /// Status returned by the COM import calls (StmAccess, TopobaseAccess) when the import itself fails;
    /// when it succeeds they return the WRITE_ERROR_CODES of the .inp/.ainp writers, so the value stays apart from those
    /// </summary>
    public enum IMPORT_STATUS
    {
        /// <summary>
        /// Negative, so it never equals a WRITE_ERROR_CODES value (0 to 2).
        /// </summary>
        INVALID_INPUT = -1
    }
}
