namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

using Eldeza.Interceptors;
using Prisarix.Common.Logging;

/// <summary>
/// Represents the pascal to string converter that logs method calls.
/// </summary>
[InterceptorProxyClass(typeof(IToStringConverter), TypeArguments = [typeof(Pascal)], LogWithType = typeof(PascalToStringConverter))]
partial class CallLoggerForPascalToStringConverter
{
}
