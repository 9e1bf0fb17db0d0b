/*
 * Keeps at most one active merge session for the project and ties its life to a nested session
 * lifetime. StartNewSession first opens that lifetime through the lifetime manager, then asks the
 * factory to build the session inside it. If building fails, the lifetime is ended again so both
 * managers return to the no-session state. EndSession drops the session and closes the lifetime,
 * and disposing this manager requires that no session is still active.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Scaffolding;

namespace Eldeza.Collaboration.Merge;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class MergeSessionManager : Disposable, IMergeSessionManager
{
    private readonly IMergeSessionLifetimeManager _sessionLifetimeManager;
    private readonly IFactory<MergeSessionParameters, IMergeSession> _sessionFactory;
    private IMergeSession? _session;

    public MergeSessionManager(IMergeSessionLifetimeManager sessionLifetimeManager,
        IFactory<MergeSessionParameters, IMergeSession> sessionFactory)
    {
        Guard.ThrowIf.Argument.IsNull(sessionLifetimeManager);
        Guard.ThrowIf.Argument.IsNull(sessionFactory);

        _sessionLifetimeManager = sessionLifetimeManager;
        _sessionFactory = sessionFactory;
    }

    public bool HasActiveSession
    {
        get
        {
            ThrowIfDisposed();
            return _session is not null;
        }
    }

    public IMergeSession Session
    {
        get
        {
            ThrowIfDisposed();
            Guard.ThrowIf.Field.IsNull(_session);
            return _session;
        }
    }

    public void StartNewSession(MergeSessionConfiguration sessionConfiguration)
    {
        ThrowIfDisposed();

        // HasActiveSession also checks for disposal, so this line rejects both a disposed manager
        // and a second concurrent session.
        Guard.ThrowIf.Precondition.Failed(!HasActiveSession, "Another session is active");

        _sessionLifetimeManager.BeginLifetime();
        try
        {
            MergeSessionParameters sessionParameters = new(sessionConfiguration);
            // SessionLifetime is read only after BeginLifetime has succeeded, so the session is
            // created within the newly opened lifetime.
            _session = _sessionFactory.Create(_sessionLifetimeManager.SessionLifetime, sessionParameters);
        }
        catch
        {
            // This undoes BeginLifetime when the factory throws; otherwise the lifetime would stay
            // open with no session, and the next start would fail the lifetime manager's
            // precondition.
            _sessionLifetimeManager.EndLifetime();
            throw;
        }
    }

    public void EndSession()
    {
        ThrowIfDisposed();
        Guard.ThrowIf.Precondition.Failed(HasActiveSession, "No active session");

        TryEndSession();
    }

    /// <summary>
    /// Clears the session before closing the lifetime. The HasActiveLifetime check keeps
    /// EndLifetime from failing its precondition when no lifetime is open.
    /// </summary>
    private void TryEndSession()
    {
        _session = null;
        if (_sessionLifetimeManager.HasActiveLifetime)
            _sessionLifetimeManager.EndLifetime();
    }

    protected override void FreeManagedResources()
    {
        // Only verifies that the session was ended; an active session is not ended or released
        // here.
        Guard.ThrowIf.Precondition.Failed(!HasActiveSession, "Session was not ended before dispose of its manager");
    }
}
