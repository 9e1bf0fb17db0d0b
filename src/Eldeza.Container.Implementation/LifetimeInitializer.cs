/*
 * Activates a new lifetime's auto-activate components, which Autofac skips when LifetimeFactory
 * begins a scope with IgnoreStartableComponents. Each registration is activated at most once, and
 * only in a scope whose tag it matches. Any failure disposes the lifetime and throws
 * LifetimeCreationException, carrying the dispose exception too when disposal also fails.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Autofac.Core;
using Autofac.Core.Lifetime;

namespace Eldeza.Container.Implementation;

internal static class LifetimeInitializer
{
	public static void InitializeLifetime(Lifetime lifetime)
	{
		Guard.ThrowIf.Argument.IsNull(lifetime);

		try
		{
			InstantiateAutoActivateComponents(lifetime);
		}
		catch (Exception originalException)
		{
			try
			{
				lifetime.Dispose();
			}
			catch (Exception disposeException)
			{
				// Both the activation failure and the disposal failure are kept, so neither is
				// lost.
				throw new LifetimeCreationException(originalException, disposeException);
			}

			throw new LifetimeCreationException(originalException);
		}
	}

	public static async ValueTask InitializeLifetime(AsyncLifetime lifetime)
	{
		Guard.ThrowIf.Argument.IsNull(lifetime);

		try
		{
			InstantiateAutoActivateComponents(lifetime);
		}
		catch (Exception originalException)
		{
			try
			{
				await lifetime.DisposeAsync().ConfigureAwait(false);
			}
			catch (Exception disposeException)
			{
				throw new LifetimeCreationException(originalException, disposeException);
			}

			throw new LifetimeCreationException(originalException);
		}
	}

	/// <summary>
	/// The auto-activate service object is found by its type name in the Autofac assembly and
	/// created once through Activator; a missing type or failed creation throws
	/// NullReferenceException when the class is first used.
	/// </summary>
	private static readonly Service AutoActivateService = Activator.CreateInstance(
		AutoActivateServiceType) as Service ?? throw new NullReferenceException("AutoActivateService");

	private static Type AutoActivateServiceType => typeof(ContainerBuilder).Assembly.GetType("Autofac.Core.AutoActivateService") ??
		throw new NullReferenceException("AutoActivateServiceType");

	private static void InstantiateAutoActivateComponents(ILifetimeImplementation lifetime)
	{
		var scope = lifetime.Scope;
		// The AutoActivated flag lives on the registration's metadata, so a registration activated
		// in one scope is filtered out in every later scope that sees it.
		var autoActivateComponentRegistrations = scope.ComponentRegistry
			.ServiceRegistrationsFor(AutoActivateService)
			.Where(r => !r.Metadata.ContainsKey(MetadataKeys.AutoActivated));

		foreach (var serviceRegistration in autoActivateComponentRegistrations)
		{
			// Only registrations with a MatchingScopeLifetime whose tags include this scope's tag
			// are activated; all others are left for the scope they match.
			if (serviceRegistration.Registration.Target.Lifetime is not MatchingScopeLifetime lt ||
				!lt.TagsToMatch.Contains(scope.Tag)) continue;

			var request = new ResolveRequest(AutoActivateService, serviceRegistration, Enumerable.Empty<Parameter>(), null);
			try
			{
				Resolver.Resolve(lifetime, request);
			}
			finally
			{
				// The flag is set in finally, so a component whose activation throws is not tried
				// again in later scopes.
				serviceRegistration.Metadata[MetadataKeys.AutoActivated] = true;
			}
		}
	}

	private static class MetadataKeys
	{
		internal const string AutoActivated = "__AutoActivated";
	}
}
