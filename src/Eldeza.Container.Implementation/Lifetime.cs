/*
 * Abstract base for container lifetimes, with subclasses supplying the tag and the Autofac scope.
 * Every public operation runs inside BeginDisposeBlockerScopeOrThrow from ConcurrentDisposable,
 * and everything to release is kept in one LifetimeDisposer. Child lifetimes are pushed onto that
 * disposer and also get a dispose action that takes them off it again, so a child disposed on its
 * own is no longer disposed by the parent. IsDisposing, guarded by _isDisposingLock, lets that
 * action stand aside once the parent has begun disposing.
 */
using Autofac;
using Prisarix.Scaffolding;
using Prisarix.Collections.WriteProtected.Constant.List;
// ReSharper disable InvertIf

namespace Eldeza.Container.Implementation;

internal abstract class Lifetime
    : ConcurrentDisposable, INestedLifetime, ILifetimeImplementation
{
    protected Lifetime(ILifetimeImplementation parent, ILifetimeFactory lifetimeFactory)
    {
        Guard.ThrowIf.Argument.IsNull(lifetimeFactory);

        // Only the factory is null-checked; Parent may be null, as its nullable type allows.
        Parent = parent;
        _lifetimeFactory = lifetimeFactory;
    }

    public abstract object LifetimeTag { get; }

    public abstract ILifetimeScope Scope { get; }

    #region ILifetimeImplementation

    public bool IsDisposing { get; private set; }

    public ILifetimeImplementation? Parent { get; }

    #endregion


    #region ILifetime

    public INestedLifetime CreateLifetime()
    {
        using var _ = BeginDisposeBlockerScopeOrThrow();

        var childLifetime = _lifetimeFactory.Create(this);

        AddChildLifetimeForDispose(childLifetime);

        return childLifetime;
    }

    public INestedLifetime CreateLifetime(ConstantList<IRegistration> additionalRegistrations)
    {
        // Rejects a default ConstantList that was never initialized.
        Guard.ThrowIf.Argument.IsStructNotInitialized(additionalRegistrations.IsValid);

        using var _ = BeginDisposeBlockerScopeOrThrow();

        var childLifetime = _lifetimeFactory.Create(this, additionalRegistrations);

        AddChildLifetimeForDispose(childLifetime);

        return childLifetime;
    }

    public INestedLifetime CreateLifetime<TLifetimeTag>()
        where TLifetimeTag : INamedLifetimeTag
    {
        using var _ = BeginDisposeBlockerScopeOrThrow();

        var childLifetime = _lifetimeFactory.Create<TLifetimeTag>(this);

        AddChildLifetimeForDispose(childLifetime);

        return childLifetime;
    }

    public INestedLifetime CreateLifetime<TLifetimeTag>(ConstantList<IRegistration> additionalRegistrations)
        where TLifetimeTag : INamedLifetimeTag
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(additionalRegistrations.IsValid);

        using var _ = BeginDisposeBlockerScopeOrThrow();

        var childLifetime = _lifetimeFactory.Create<TLifetimeTag>(this, additionalRegistrations);

        AddChildLifetimeForDispose(childLifetime);

        return childLifetime;
    }

    public void AddBeforeDisposeAction(Action action)
    {
        Guard.ThrowIf.Argument.IsNull(action);

        using var _ = BeginDisposeBlockerScopeOrThrow();

        _disposer.AddBeforeDisposeAction(action);
    }

    public void AddDisposeAction(Action action)
    {
        Guard.ThrowIf.Argument.IsNull(action);

        using var _ = BeginDisposeBlockerScopeOrThrow();

        _disposer.AddDisposeAction(action);
    }

    public bool TryAddForDispose(object candidate)
    {
        Guard.ThrowIf.Argument.IsNull(candidate);

        using var _ = BeginDisposeBlockerScopeOrThrow();

        // IDisposable is matched first, so an object that is both sync and async disposable is
        // tracked as sync; an async-only object throws, and anything else returns false without
        // being tracked.
        switch (candidate)
        {
            case IDisposable disposable:
                _disposer.AddForDispose(disposable);
                return true;
            case IAsyncDisposable:
                throw new InvalidOperationException("Async only disposables shouldn't be used in sync lifetimes");
            default:
                return false;
        }
    }

    #endregion


    protected override void FreeManagedResources()
    {
        // Set under the same lock the child callback takes, so a callback either finishes its
        // removal before this point or sees the flag and leaves the disposer alone while it is
        // being disposed.
        lock (_isDisposingLock)
            IsDisposing = true;

        _disposer.Dispose();
    }

    private void AddChildLifetimeForDispose(INestedLifetime childLifetime)
    {
        // The removal action is attached to the child before the child is pushed onto this
        // lifetime's disposer.
        childLifetime.AddDisposeAction(
            () => ChildLifetimeDisposedCallback(this, childLifetime)
        );

        _disposer.AddForDispose(childLifetime);
    }

    private static void ChildLifetimeDisposedCallback(Lifetime parentLifetime, INestedLifetime childLifetime)
    {
        lock (parentLifetime._isDisposingLock)
        {
            if (parentLifetime.IsDisposing)
                return;

            parentLifetime._disposer.RemoveFromDispose(childLifetime);
        }
    }

    private readonly LifetimeDisposer _disposer = new LifetimeDisposer();
    private readonly ILifetimeFactory _lifetimeFactory;
    private readonly object _isDisposingLock = new object();
}
