/*
 * Groups all registrations by their LifetimeTag once, at construction, into an immutable map from
 * tag type to registration list. For example, two registrations tagged A and one tagged B give A
 * with two entries and B with one, each list keeping the input order. GetRegistrations only looks
 * up typeof(TLifetimeTag).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Core.Registration;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Container.Implementation;

internal sealed class RegistrationsProvider : IRegistrationsProvider
{
	private readonly ConstantDictionary<Type, ConstantList<IRegistration>> _registrationMap;

	public RegistrationsProvider(IReadOnlyList<IRegistration> registrations)
	{
		Guard.ThrowIf.Argument.IsNull(registrations);

		_registrationMap = registrations.GroupBy(r => r.LifetimeTag)
			.ToConstantDictionary(r => r.Key, r => r.ToConstantList());
	}

	public ConstantList<IRegistration> GetRegistrations<TLifetimeTag>()
		where TLifetimeTag : ILifetimeTag
	{
		// A tag nobody registered for has no key, and its lifetimes get no extra registrations.
		return _registrationMap.TryGetValue(typeof(TLifetimeTag), out var registrations)
			? registrations
			: ConstantList<IRegistration>.Empty;
	}
}
