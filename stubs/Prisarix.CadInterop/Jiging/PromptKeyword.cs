// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a keyword offered at a drag prompt.
namespace Prisarix.CadInterop.Jiging
{
    /// <summary>
    /// The key the user types and the name shown for it; two keywords are equal when both match.
    /// </summary>
    public sealed record PromptKeyword(char Key, string Name);
}
