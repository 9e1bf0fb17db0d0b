// Stand-in for the CAD host's interop library (Prisarix.CadInterop): how an arc is closed.
namespace Prisarix.CadInterop.Objects.Primitives
{
    public enum ArcType
    {
        Simple,
        Sector,
        Chord
    }
}
