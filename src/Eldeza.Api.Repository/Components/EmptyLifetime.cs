/*
 * Stands in for a container lifetime that cannot create nested or async lifetimes: every creation
 * method, and five of the six action-registration overloads, throw NotSupportedException. Only the
 * synchronous before-dispose overload taking an Action accepts its argument, and it drops it
 * without storing or running it. Disposing, whether synchronously or asynchronously, only sets the
 * IsDisposing flag and releases nothing.
 */
using System.Diagnostics.CodeAnalysis;

using Eldeza.Container;

using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Api.Repository.Components;

[ExcludeFromCodeCoverage]
internal sealed class EmptyLifetime : INestedLifetime, IAsyncNestedLifetime
{
    /// <inheritdoc />
    public bool IsDisposing { get; private set; }

    /// <inheritdoc />
    public INestedLifetime CreateLifetime() => throw new NotSupportedException();

    /// <inheritdoc />
    public INestedLifetime CreateLifetime(ConstantList<IRegistration> additionalRegistrations) => throw new NotSupportedException();

    /// <inheritdoc />
    public INestedLifetime CreateLifetime<TLifetimeTag>() where TLifetimeTag : INamedLifetimeTag => throw new NotSupportedException();

    /// <inheritdoc />
    public INestedLifetime CreateLifetime<TLifetimeTag>(ConstantList<IRegistration> additionalRegistrations) where TLifetimeTag : INamedLifetimeTag => throw new NotSupportedException();

    /// <inheritdoc />
    public void AddBeforeDisposeAction(Action action) {}

    /// <inheritdoc />
    public void AddDisposeAction(Action action) => throw new NotSupportedException();

    /// <inheritdoc />
    public IAsyncNestedLifetime CreateAsyncLifetime() => throw new NotSupportedException();

    /// <inheritdoc />
    public ValueTask<IAsyncNestedLifetime> CreateAsyncLifetime(ConstantList<IRegistration> additionalRegistrations)
    {
        // The exception is thrown directly rather than returned in a faulted ValueTask, so it
        // surfaces at the call itself, before any await.
        throw new NotSupportedException();
    }

    /// <inheritdoc />
    public ValueTask<IAsyncNestedLifetime> CreateAsyncLifetime<TLifetimeTag>() where TLifetimeTag : INamedLifetimeTag => throw new NotSupportedException();

    /// <inheritdoc />
    public ValueTask<IAsyncNestedLifetime> CreateAsyncLifetime<TLifetimeTag>(ConstantList<IRegistration> additionalRegistrations) where TLifetimeTag : INamedLifetimeTag => throw new NotSupportedException();

    /// <inheritdoc />
    public void AddBeforeDisposeAction(Func<Task> func) => throw new NotSupportedException();

    /// <inheritdoc />
    public void AddBeforeDisposeAction(Func<ValueTask> func) => throw new NotSupportedException();

    /// <inheritdoc />
    public void AddDisposeAction(Func<Task> func) => throw new NotSupportedException();

    /// <inheritdoc />
    public void AddDisposeAction(Func<ValueTask> func) => throw new NotSupportedException();

    /// <inheritdoc />
    public void Dispose()
    {
        // The flag is never reset, and no actions run here because none are ever stored.
        IsDisposing = true;
    }

    /// <inheritdoc />
    public ValueTask DisposeAsync()
    {
        // This does the same as Dispose and then returns an already completed task.
        IsDisposing = true;
        return ValueTask.CompletedTask;
    }
}
