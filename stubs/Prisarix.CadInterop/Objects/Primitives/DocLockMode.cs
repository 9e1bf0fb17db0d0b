// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a document's lock mode.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// How a document is locked: not at all, or for writing with the other documents faded.
    /// </summary>
    public enum DocLockMode
    {
        NotLocked = 0,
        LockFadeCurrent = 1,
    }
}
