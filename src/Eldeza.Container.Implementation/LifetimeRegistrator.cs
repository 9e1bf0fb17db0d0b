/*
 * Adds factory delegates to a child scope's builder. Resolving ILifetime or IAsyncLifetime creates
 * a new nested lifetime from the lifetime currently resolving on this thread. Resolving
 * IResolvingLifetimeCorrectionScope moves shared components to the lifetime their tag matches. The
 * delegates read ComponentResolutionContext.CurrentThreadContext, so they work only while a
 * resolve is in progress. Every delegate is registered as ExternallyOwned, so the scope never
 * disposes what it returns.
 */
using System.Linq;
using Autofac;
using Autofac.Core;

namespace Eldeza.Container.Implementation;

internal static class LifetimeRegistrator
{
	public static void RegisterLifetime(ContainerBuilder builder)
	{
		Guard.ThrowIf.Argument.IsNull(builder);

		RegisterLifetimeResolvingDelegate(builder);
		RegisterLifetimeCorrectionScopeResolvingDelegate(builder);
	}

	public static void RegisterAsyncLifetime(ContainerBuilder builder)
	{
		Guard.ThrowIf.Argument.IsNull(builder);

		RegisterLifetimeResolvingDelegate(builder);
		RegisterAsyncLifetimeResolvingDelegate(builder);
		RegisterLifetimeCorrectionScopeResolvingDelegate(builder);
	}

	private static void RegisterAsyncLifetimeResolvingDelegate(ContainerBuilder builder)
	{
		// The resolving lifetime is cast to IAsyncLifetime, so this delegate relies on resolves
		// running inside an async lifetime.
		builder.Register(_ => ((IAsyncLifetime)ComponentResolutionContext.CurrentThreadContext
			.ResolvingLifetime).CreateAsyncLifetime())
			.As<IAsyncLifetime>()
			.ExternallyOwned(); //always new instance
	}

	private static void RegisterLifetimeResolvingDelegate(ContainerBuilder builder)
	{
		builder.Register(_ => ((ILifetime)ComponentResolutionContext.CurrentThreadContext
			.ResolvingLifetime).CreateLifetime())
			.As<ILifetime>()
			.ExternallyOwned(); //always new instance
	}

	private static void RegisterLifetimeCorrectionScopeResolvingDelegate(ContainerBuilder builder)
	{
		builder.Register((_, parameters) =>
			{
				// Exactly one parameter is expected, the TypedParameter that carries the component
				// registration; Single throws on any other count.
				var typedParameter = (Autofac.Core.ConstantParameter)(TypedParameter)parameters.Single();
				var registration = (IComponentRegistration?)typedParameter.Value;
				Guard.ThrowIf.Variable.IsNull(registration);

				var currentResolvingContext = ComponentResolutionContext.CurrentThreadContext;
				// Non-shared components are created where they are resolved, so they get a
				// correction scope that changes nothing.
				if (registration.Sharing != InstanceSharing.Shared)
					return currentResolvingContext.BeginEmptyCorrectionScope();

				var currentLifetime = currentResolvingContext.ResolvingLifetime;
				var suitableLifetime = currentLifetime.FindSuitableLifetime(registration);

				// For example, if a shared component is resolved in a child but tagged for its
				// grandparent, FindSuitableLifetime returns the grandparent, and a correction
				// scope is begun for it; when the current lifetime already matches, the scope is
				// empty.
				return currentLifetime != suitableLifetime ? currentResolvingContext.BeginCorrectionScope(suitableLifetime) :
					currentResolvingContext.BeginEmptyCorrectionScope();
			})
			.As<IResolvingLifetimeCorrectionScope>()
			.ExternallyOwned(); //always new instance
	}
}
