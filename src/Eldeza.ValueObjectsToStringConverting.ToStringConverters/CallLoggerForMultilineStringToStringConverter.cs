namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

using Eldeza.Interceptors;
using Prisarix.Common.Logging;

/// <summary>
/// Represents the multiline string to string converter that logs method calls.
/// </summary>
[InterceptorProxyClass(typeof(IToStringConverter), TypeArguments = [typeof(MultilineString)], LogWithType = typeof(MultilineStringToStringConverter))]
partial class CallLoggerForMultilineStringToStringConverter
{
}
