/*
 * Adds Autofac resolve-pipeline middleware that passes each activated instance through the
 * predefined interceptor wrappers, optionally ending with the call-logging wrapper.
 */
using Autofac;
using Autofac.Builder;
using Eldeza.Interceptors.Wrappers;

namespace Eldeza.Container.Implementation
{
    internal static class AutofacRegistrationBuilderExtensions
    {
        public static void EnableEldezaInterfaceInterceptors<TObject, TActivatorData, TRegistrationStyle>(
            this IRegistrationBuilder<TObject, TActivatorData, TRegistrationStyle> builder,
            bool enableLoggingInterceptors)
        {
            Guard.ThrowIf.Argument.IsNull(builder, nameof(builder));

            // The middleware is inserted at the start of the Activation phase but calls
            // action(context) first, so wrapping happens after the rest of the phase has produced
            // the instance.
            builder.ConfigurePipeline(p => p.Use(Autofac.Core.Resolving.Pipeline.PipelinePhase.Activation, Autofac.Core.Resolving.Pipeline.MiddlewareInsertionMode.StartOfPhase, (context, action) =>
            {
                action(context);
                if (context.Instance == null)
                    return;

                var instanceType = context.Instance.GetType();
                var instance = context.Instance;
                // Each wrapper receives the previous result, and a null return keeps it unchanged.
                // instanceType stays the activated concrete type throughout, so every wrapper sees
                // the original type rather than a wrapper's type.
                foreach (InterceptorWrapperBase wrapper in PredefinedInterceptorWrappers.OrderedCoreWrappers)
                    instance = wrapper.TryWrap(instanceType, instance, context) ?? instance;

                if (enableLoggingInterceptors)
                {
                    // Applied last, so when enabled the call logger is the outermost wrapper.
                    instance = PredefinedInterceptorWrappers.CallLoggerWrapperInstance.TryWrap(instanceType,
                                                                                               instance,
                                                                                               context) ?? instance;
                }

                context.Instance = instance;
            }));
        }
    }
}
