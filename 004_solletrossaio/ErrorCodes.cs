/*
 * Status codes returned by the read, write and zip routines. SUCCESS is the first member of every
 * enum, so it always has the value 0, and the other members are numbered by their order.
 */
namespace Autodesk.SOLLETRO.SSA.IO
{
    public enum READ_ERROR_CODES
    {
        SUCCESS,
        FILE_NOT_PRESENT,
        INVALID_FILE,
        UNHANDLED_EXCEPTION
    }

    /// <summary>
    /// Must keep the same members in the same order as READ_ERROR_CODES, because
    /// SpfAccess.ReadSpfFile casts a READ_ERROR_CODES value straight to this type by number.
    /// </summary>
    public enum SPF_READ_ERROR_CODES
    {
        SUCCESS,
        FILE_NOT_PRESENT,
        INVALID_FILE,
        UNHANDLED_EXCEPTION
    }

    public enum WRITE_ERROR_CODES
    {
        SUCCESS,
        INVALID_DIRECTORY,
        UNHANDLED_EXCEPTION,
        EMPTY_DOCUMENT
    }

    public enum ZIP_READ_ERROR_CODES
    {
        SUCCESS,
        FILE_NOT_PRESENT,
        WRONG_EXTRACT_PATH,
        ZIP_INVALID,
        UNHANDLED_EXCEPTION
    }

    public enum ZIP_WRITE_ERROR_CODES
    {
        SUCCESS,
        FILE_ALREADY_PRESENT,
        DIR_NOT_PRESENT,
        CONTENT_FILE_MISSING,
        EMPTY_DOCUMENT,
        UNHANDLED_EXCEPTION,
        TARGET_PATH_MISSING
    }
}
