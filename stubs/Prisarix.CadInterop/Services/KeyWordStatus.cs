// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the outcome of a keyword prompt.
namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// How a keyword prompt ended.
    /// </summary>
    public enum KeyWordStatus
    {
        Success,
        KeywordEntered,
        StringEmpty,
        CaseInsensitiveSelectedPossibleInputFromList,
        Cancel
    }
}
