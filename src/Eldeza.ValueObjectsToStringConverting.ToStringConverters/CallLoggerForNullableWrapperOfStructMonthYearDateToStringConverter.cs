namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

using Eldeza.Interceptors;
using Prisarix.Common.Logging;

/// <summary>
/// Represents the nullable wrapper of struct month year date to string converter that logs method calls.
/// </summary>
[InterceptorProxyClass(typeof(IToStringConverter), TypeArguments = [typeof(NullableWrapper<MonthYearDate>)], LogWithType = typeof(NullableWrapperOfStructMonthYearDateToStringConverter))]
partial class CallLoggerForNullableWrapperOfStructMonthYearDateToStringConverter
{
}
