/*
 * Implements IRegistrator.Register by walking the registrations in order. Each one is handed to
 * the subclass's Register, and a resolve handler for its component type is attached to the builder
 * it returns. The interface method is explicit, so callers reach it only through IRegistrator.
 */
using System.Collections.Generic;
using Autofac;

namespace Eldeza.Container.Implementation;

internal abstract class RegistratorBase : IRegistrator
{
	protected abstract IRegistrationBuilder Register(
		IRegistrationBuilderFactory registrationBuilderFactory,
		IRegistration registration);

	void IRegistrator.Register(
		IRegistrationBuilderFactory registrationBuilderFactory,
		Prisarix.Collections.WriteProtected.Constant.List.ConstantList<IRegistration> registrations)
	{
		Guard.ThrowIf.Argument.IsNull(registrationBuilderFactory);
		Guard.ThrowIf.Argument.IsStructNotInitialized(registrations.IsValid);

		// AddResolveHandler runs after the subclass has configured the builder, for every
		// registration.
		foreach (var r in registrations)
			Register(registrationBuilderFactory, r).AddResolveHandler(r.ComponentType);
	}
}
