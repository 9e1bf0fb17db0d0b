using System;
using Autofac;
using Autofac.Builder;
using Autofac.Core.Resolving.Pipeline;

namespace Eldeza.Container.Implementation;

public static class RegistrationBuilderExtensions
{
	public static IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> CustomLifetimeControl<
		TLimit, TActivatorData, TRegistrationStyle>(
		this IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> builder)
	{
		Guard.ThrowIf.Argument.IsNull(builder);

		return builder.CustomLifetimeControl(() => false);
	}

	public static IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> CustomLifetimeControl<
		TLimit, TActivatorData, TRegistrationStyle>(
		this IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> builder,
		Func<bool> isExternal) //workaround because different registration may be set up independently
	{
		Guard.ThrowIf.Argument.IsNull(builder);
		Guard.ThrowIf.Argument.IsNull(isExternal);

		//this method replaces ExternallyOwned() with our custom lifetime control
		//this control is more flexible and controls instances created by other dependent components with custom lifetimes
		builder.ConfigurePipeline(p => p.Use(PipelinePhase.RegistrationPipelineStart, (context, next) =>
		{
			// The scope is disposed after next returns, restoring the resolving lifetime before
			// disposal tracking.
			using var _ = context.Resolve<IResolvingLifetimeCorrectionScope>(new TypedParameter(
				typeof(Autofac.Core.IComponentRegistration), context.Registration));

			next(context);

			// Evaluated after creation, so the flag's value at resolve time decides ownership.
			if (isExternal()) return;

			ComponentResolutionContext.CurrentThreadContext
				.ResolvingLifetime.TryAddForDispose(context.Instance); //if ExternallyOwned we must not track it
		}));

		return builder;
	}
}
