/*
 * A nested lifetime without its own Autofac scope. It resolves through its parent's scope, and its
 * tag is the lifetime object itself, so each instance has a distinct tag.
 */
using Autofac;

namespace Eldeza.Container.Implementation;

internal sealed class LifetimeWithParentScope : Lifetime
{
	public LifetimeWithParentScope(ILifetimeImplementation parent, ILifetimeFactory factory)
		: base(parent, factory)
	{
		Guard.ThrowIf.Argument.IsNull(parent);
		Guard.ThrowIf.Argument.IsNull(factory);
	}

	public override object LifetimeTag
	{
		get
		{
			using (BeginDisposeBlockerScopeOrThrow())
				return this;
		}
	}

	public override ILifetimeScope Scope
	{
		get
		{
			using (BeginDisposeBlockerScopeOrThrow())
				return Parent.Scope;
		}
	}
}
