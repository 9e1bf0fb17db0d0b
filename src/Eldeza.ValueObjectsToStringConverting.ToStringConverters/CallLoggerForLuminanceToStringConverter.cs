namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

using Eldeza.Interceptors;
using Prisarix.Common.Logging;

/// <summary>
/// Represents the luminance to string converter that logs method calls.
/// </summary>
[InterceptorProxyClass(typeof(IToStringConverter), TypeArguments = [typeof(Luminance)], LogWithType = typeof(LuminanceToStringConverter))]
partial class CallLoggerForLuminanceToStringConverter
{
}
