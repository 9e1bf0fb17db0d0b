/*
 * Finds the lifetime a shared registration belongs to by walking from the given lifetime up
 * through its parents. It stops at the first lifetime whose tag appears in the registration's
 * matching scope tags. If no lifetime up to the root matches, it throws InvalidOperationException.
 */
using System;
using System.Linq;
using Autofac.Core;

namespace Eldeza.Container.Implementation;

internal static class LifetimeImplementationExtensions
{
	public static ILifetimeImplementation FindSuitableLifetime(
		this ILifetimeImplementation lifetime,
		IComponentRegistration registration)
	{
		Guard.ThrowIf.Argument.IsNull(registration);
		Guard.ThrowIf.Argument.IsNull(lifetime);

		if (registration.MatchingLifetimeScopeTags().Contains(lifetime.LifetimeTag)) return lifetime;

		return lifetime.Parent?.FindSuitableLifetime(registration) ??
			throw new InvalidOperationException("Unable to find suitable lifetime for the component's registration");
	}
}
