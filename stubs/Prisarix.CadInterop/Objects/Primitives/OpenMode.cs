// Stand-in for the CAD host's interop library (Prisarix.CadInterop): how a database object is opened.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// Opening to read, or to write (the object's reactors are told it is modified when it closes).
    /// </summary>
    public enum OpenMode
    {
        ForRead = 0,
        ForWrite = 1,
    }
}
