namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

using Eldeza.Interceptors;
using Prisarix.Common.Logging;

/// <summary>
/// Represents the non negative scalar to string converter that logs method calls.
/// </summary>
[InterceptorProxyClass(typeof(IToStringConverter), TypeArguments = [typeof(NonNegativeScalar)], LogWithType = typeof(NonNegativeScalarToStringConverter))]
partial class CallLoggerForNonNegativeScalarToStringConverter
{
}
