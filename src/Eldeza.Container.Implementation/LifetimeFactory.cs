/*
 * Builds nested lifetimes under a parent lifetime, in sync and async forms and with or without a
 * named tag. The untagged overloads without registrations only wrap the parent and reuse its
 * Autofac scope. Every other overload begins a child Autofac scope and configures it through
 * AddRegistrationsForAutofacScope. That method merges caller and tag-predefined registrations,
 * hands them to the IRegistrator, and adds the lifetime-resolving delegates. The scope is then
 * wrapped in a lifetime that owns it and passed to LifetimeInitializer, which activates the
 * scope's auto-activate components and, if that fails, disposes the lifetime and throws
 * LifetimeCreationException.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Container.Implementation;

internal sealed class LifetimeFactory : ILifetimeFactory
{
	private readonly IRegistrationsProvider _registrationsProvider;
	private readonly IRegistrator _registrator;

	public LifetimeFactory(
		IRegistrationsProvider registrationsProvider,
		IRegistrator registrator)
	{
		Guard.ThrowIf.Argument.IsNull(registrator);
		Guard.ThrowIf.Argument.IsNull(registrationsProvider);

		_registrationsProvider = registrationsProvider;
		_registrator = registrator;
	}

	public IAsyncNestedLifetime CreateAsync(ILifetimeImplementation parent)
	{
		Guard.ThrowIf.Argument.IsNull(parent);
		// No Autofac scope is begun here; the returned lifetime resolves through the parent's
		// scope.
		return new AsyncLifetimeWithParentScope(parent, this);
	}

	/// <summary>
	/// A tag always needs its own child scope, because the tag type becomes the Autofac scope tag,
	/// so an empty registration list still goes the full scope-creating path.
	/// </summary>
	public ValueTask<IAsyncNestedLifetime> CreateAsync<TLifetimeTag>(ILifetimeImplementation parent) where TLifetimeTag : INamedLifetimeTag
	{
		Guard.ThrowIf.Argument.IsNull(parent);
		ThrowIfInvalidTag<TLifetimeTag>();

		return CreateAsync<TLifetimeTag>(parent, ConstantList<IRegistration>.Empty);
	}

	public async ValueTask<IAsyncNestedLifetime> CreateAsync(
		ILifetimeImplementation parent,
		ConstantList<IRegistration> additionalRegistrations)
	{
		Guard.ThrowIf.Argument.IsNull(parent);
		// Rejects a ConstantList whose IsValid is false, so an uninitialized struct value never
		// reaches the scope builder.
		Guard.ThrowIf.Argument.IsStructNotInitialized(additionalRegistrations.IsValid);

		var scope = BeginAutofacLifetimeScope(
			parent.Scope,
			additionalRegistrations,
			(ContainerBuilder builder) => LifetimeRegistrator.RegisterAsyncLifetime(builder));

		var lifetime = new AsyncLifetimeWithOwnScope(scope, this, parent);

		// When initialization fails, the lifetime is already disposed and an exception is thrown,
		// so the caller never receives a half-initialized lifetime.
		await LifetimeInitializer.InitializeLifetime(lifetime).ConfigureAwait(false);

		return lifetime;
	}

	public async ValueTask<IAsyncNestedLifetime> CreateAsync<TLifetimeTag>(
		ILifetimeImplementation parent,
		ConstantList<IRegistration> additionalRegistrations)
		where TLifetimeTag : INamedLifetimeTag
	{
		Guard.ThrowIf.Argument.IsNull(parent);
		Guard.ThrowIf.Argument.IsStructNotInitialized(additionalRegistrations.IsValid);
		ThrowIfInvalidTag<TLifetimeTag>();

		var scope = BeginAutofacLifetimeScope<TLifetimeTag>(
			parent.Scope,
			additionalRegistrations,
			(ContainerBuilder builder) => LifetimeRegistrator.RegisterAsyncLifetime(builder));

		var lifetime = new AsyncLifetimeWithOwnScope(scope, this, parent);

		await LifetimeInitializer.InitializeLifetime(lifetime).ConfigureAwait(false);

		return lifetime;
	}

	public INestedLifetime Create(ILifetimeImplementation parent)
	{
		Guard.ThrowIf.Argument.IsNull(parent);
		return new LifetimeWithParentScope(parent, this);
	}

	/// <summary>
	/// Like the async tagged overload, this creates a tagged child scope even though no extra
	/// registrations are supplied.
	/// </summary>
	public INestedLifetime Create<TLifetimeTag>(ILifetimeImplementation parent)
		where TLifetimeTag : INamedLifetimeTag
	{
		Guard.ThrowIf.Argument.IsNull(parent);

		ThrowIfInvalidTag<TLifetimeTag>();

		return Create<TLifetimeTag>(parent, ConstantList<IRegistration>.Empty);
	}

	public INestedLifetime Create(
		ILifetimeImplementation parent,
		ConstantList<IRegistration> additionalRegistrations)
	{
		Guard.ThrowIf.Argument.IsNull(parent);
		Guard.ThrowIf.Argument.IsStructNotInitialized(additionalRegistrations.IsValid);

		var scope = BeginAutofacLifetimeScope(
			parent.Scope,
			additionalRegistrations,
			(ContainerBuilder builder) => LifetimeRegistrator.RegisterLifetime(builder));

		var lifetime = new LifetimeWithOwnScope(scope, this, parent);

		// The lifetime is a Lifetime, so the synchronous overload runs, and failures dispose it
		// with Dispose.
		LifetimeInitializer.InitializeLifetime(lifetime);

		return lifetime;
	}

	public INestedLifetime Create<TLifetimeTag>(
		ILifetimeImplementation parent,
		ConstantList<IRegistration> additionalRegistrations) where TLifetimeTag : INamedLifetimeTag
	{
		Guard.ThrowIf.Argument.IsNull(parent);
		Guard.ThrowIf.Argument.IsStructNotInitialized(additionalRegistrations.IsValid);
		ThrowIfInvalidTag<TLifetimeTag>();

		var scope = BeginAutofacLifetimeScope<TLifetimeTag>(
			parent.Scope,
			additionalRegistrations,
			(ContainerBuilder builder) => LifetimeRegistrator.RegisterLifetime(builder));

		var lifetime = new LifetimeWithOwnScope(scope, this, parent);

		LifetimeInitializer.InitializeLifetime(lifetime);

		return lifetime;
	}

	private static void ThrowIfInvalidTag<TLifetimeTag>()
	{
		// Only the bare interface is rejected, and any type deriving from INamedLifetimeTag
		// passes; the generic constraint alone would let INamedLifetimeTag itself through.
		if (typeof(TLifetimeTag) == typeof(INamedLifetimeTag))
			throw new InvalidOperationException("You must provide heir of INamedLifetimeTag");
	}

	private void AddRegistrationsForAutofacScope(
		ContainerBuilder builder,
		ConstantList<IRegistration> predefinedByTagRegistrations,
		ConstantList<IRegistration> additionalRegistrations,
		Action<ContainerBuilder> registerLifetimeAction)
	{
		// Autofac would activate the auto-activate components as soon as the scope begins, before a
		// lifetime wraps it; LifetimeInitializer activates them once the lifetime exists.
		builder.Properties["__ContainerBuildOptions"] = Autofac.Builder.ContainerBuildOptions.IgnoreStartableComponents;

		// With both lists empty the method returns before registerLifetimeAction, so nothing at
		// all is registered in the child scope; the build option above is still set.
		if (predefinedByTagRegistrations.IsEmpty && additionalRegistrations.IsEmpty)
			return;

		// Capacity is the combined size, for example 2 additional plus 3 predefined gives 5, so
		// the builder needs no growth.
		var builderOfRegistrations = ConstantList.CreateBuilder<IRegistration>(
			additionalRegistrations.Count + predefinedByTagRegistrations.Count);

		// Caller-supplied registrations go in first and tag-predefined ones after, and the
		// registrator receives them in that order.
		builderOfRegistrations.AddRangeReadOnly(additionalRegistrations);
		builderOfRegistrations.AddRangeReadOnly(predefinedByTagRegistrations);

		var registrationBuilderFactory = new RegistrationBuilderFactory(builder);

		// Every registration of the scope is registered with Autofac in one call before the
		// lifetime delegates are added.
		_registrator.Register(registrationBuilderFactory, builderOfRegistrations.MoveToConstant());

		registerLifetimeAction(builder);
	}

	private ILifetimeScope BeginAutofacLifetimeScope(
		ILifetimeScope parent,
		ConstantList<IRegistration> additionalRegistrations,
		Action<ContainerBuilder> registerLifetimeAction)
	{
		// The configuration callback runs while Autofac begins the child scope, so all
		// registrations are in place before the scope is returned.
		return parent.BeginLifetimeScope((ContainerBuilder builder) =>
		{
			AddRegistrationsForAutofacScope(
				builder,
				ConstantList<IRegistration>.Empty,
				additionalRegistrations,
				registerLifetimeAction);
		});
	}

	private ILifetimeScope BeginAutofacLifetimeScope<TLifetimeTag>(
		ILifetimeScope parent,
		ConstantList<IRegistration> additionalRegistrations,
		Action<ContainerBuilder> registerLifetimeAction) where TLifetimeTag : INamedLifetimeTag
	{
		// Predefined registrations are looked up by tag type once, outside the callback, and are
		// captured by it.
		var predefinedRegistrations = _registrationsProvider.GetRegistrations<TLifetimeTag>();

		// typeof(TLifetimeTag) becomes the scope's Tag, which LifetimeWithOwnScope.LifetimeTag
		// later returns and FindSuitableLifetime compares with registration tags.
		return parent.BeginLifetimeScope(
			typeof(TLifetimeTag),
			(ContainerBuilder builder) =>
		{
			AddRegistrationsForAutofacScope(
				builder,
				predefinedRegistrations,
				additionalRegistrations,
				registerLifetimeAction);
		});
	}
}
