
/*
 * Pairs a pollutant, referenced by a numeric handle, with an expression string.
 */
namespace Autodesk.SOLLETRO.SSA.Data.Quality
{
    public struct TREATMENT_POLLUTANT_DATA
    {
        public long PollutantHandle;
        public string Expression;
    }
}
