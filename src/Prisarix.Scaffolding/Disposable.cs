namespace Prisarix.Scaffolding
{
    /// <summary>
    /// The usual base of a disposable object: the BaseDisposable pattern as it is.
    /// </summary>
    public abstract class Disposable : BaseDisposable;
}
