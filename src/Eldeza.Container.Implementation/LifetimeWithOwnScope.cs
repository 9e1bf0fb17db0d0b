/*
 * A nested lifetime that owns an Autofac child scope. Its tag and scope are read from that scope,
 * and disposing the lifetime disposes the scope after the base class frees its own resources.
 */
using Autofac;

namespace Eldeza.Container.Implementation;

internal sealed class LifetimeWithOwnScope : Lifetime
{
	private readonly ILifetimeScope _scope;

	public LifetimeWithOwnScope(
		ILifetimeScope lifetimeScope,
		ILifetimeFactory lifetimeFactory,
		ILifetimeImplementation? parent = null) : base(parent, lifetimeFactory)
	{
		Guard.ThrowIf.Argument.IsNull(lifetimeScope);
		Guard.ThrowIf.Argument.IsNull(lifetimeFactory);

		_scope = lifetimeScope;
	}

	public override object LifetimeTag
	{
		get
		{
			// Both accessors read inside a dispose-blocker scope, which is held only while the
			// value is read.
			using (BeginDisposeBlockerScopeOrThrow())
				return _scope.Tag;
		}
	}

	public override ILifetimeScope Scope
	{
		get
		{
			using (BeginDisposeBlockerScopeOrThrow())
				return _scope;
		}
	}

	protected override void FreeManagedResources()
	{
		base.FreeManagedResources();

		// The scope is disposed after base cleanup, so the base class's cleanup runs before the
		// scope goes away.
		_scope.Dispose();
	}
}
