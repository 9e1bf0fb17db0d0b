/*
 * Keeps at most one nested merge-session lifetime, created from the parent lifetime given at
 * construction. Each session must be opened with BeginLifetime and closed with EndLifetime, in
 * turn; a precondition rejects a second begin or an end without a begin. Disposing the manager
 * does not close an open session lifetime. Instead it fails its precondition, so callers must end
 * the lifetime first.
 */
using Eldeza.Container;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Scaffolding;

namespace Eldeza.Collaboration.Merge;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class MergeSessionLifetimeManager : Disposable, IMergeSessionLifetimeManager
{
    private readonly ILifetime _parentLifetime;
    /// <summary>
    /// A null value means no session lifetime is open; a non-null value is the one lifetime this
    /// manager owns and must dispose.
    /// </summary>
    private INestedLifetime? _sessionLifetime;

    public MergeSessionLifetimeManager(ILifetime parentLifetime)
    {
        Guard.ThrowIf.Argument.IsNull(parentLifetime);

        _parentLifetime = parentLifetime;
    }

    public bool HasActiveLifetime
    {
        get
        {
            ThrowIfDisposed();

            return _sessionLifetime is not null;
        }
    }

    public ILifetime SessionLifetime
    {
        get
        {
            ThrowIfDisposed();
            // Reading this property with no open session lifetime fails in the guard instead of
            // returning null.
            Guard.ThrowIf.Field.IsNull(_sessionLifetime);

            return _sessionLifetime;
        }
    }

    public void BeginLifetime()
    {
        ThrowIfDisposed();
        Guard.ThrowIf.Precondition.Failed(_sessionLifetime is null, "MergeSessionLifetime already started");

        _sessionLifetime = _parentLifetime.CreateLifetime<IMergeSessionLifetimeTag>();
    }

    public void EndLifetime()
    {
        ThrowIfDisposed();
        Guard.ThrowIf.Precondition.Failed(_sessionLifetime is not null, "MergeSessionLifetime not started");

        _sessionLifetime.Dispose();
        // The field is reset after disposal, so HasActiveLifetime turns false and BeginLifetime
        // may be called again.
        _sessionLifetime = null;
    }

    protected override void FreeManagedResources()
    {
        // Only checks that EndLifetime already ran; nothing is disposed here.
        Guard.ThrowIf.Precondition.Failed(_sessionLifetime is null, "Session lifetime is not disposed");
    }
}
