/*
 * Distinguishes the beginning kind from the end kind of a stretching trace.
 */
namespace Eldeza.AssociativityObjects.Services
{
    internal enum StretchingTraceKind
    {
        Begin,

        End
    }
}
