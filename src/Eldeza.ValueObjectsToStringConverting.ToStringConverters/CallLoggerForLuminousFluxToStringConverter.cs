namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

using Eldeza.Interceptors;
using Prisarix.Common.Logging;

/// <summary>
/// Represents the luminous flux to string converter that logs method calls.
/// </summary>
[InterceptorProxyClass(typeof(IToStringConverter), TypeArguments = [typeof(LuminousFlux)], LogWithType = typeof(LuminousFluxToStringConverter))]
partial class CallLoggerForLuminousFluxToStringConverter
{
}
