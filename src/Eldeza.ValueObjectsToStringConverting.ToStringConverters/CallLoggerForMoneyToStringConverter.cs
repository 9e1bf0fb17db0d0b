namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

using Eldeza.Interceptors;
using Prisarix.Common.Logging;

/// <summary>
/// Represents the money to string converter that logs method calls.
/// </summary>
[InterceptorProxyClass(typeof(IToStringConverter), TypeArguments = [typeof(Money)], LogWithType = typeof(MoneyToStringConverter))]
partial class CallLoggerForMoneyToStringConverter
{
}
