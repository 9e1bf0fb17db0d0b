namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

using Eldeza.Interceptors;
using Prisarix.Common.Logging;

/// <summary>
/// Represents the meter to string converter that logs method calls.
/// </summary>
[InterceptorProxyClass(typeof(IToStringConverter), TypeArguments = [typeof(Meter)], LogWithType = typeof(MeterToStringConverter))]
partial class CallLoggerForMeterToStringConverter
{
}
