namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

using Eldeza.Interceptors;
using Prisarix.Common.Logging;

/// <summary>
/// Represents the nullable wrapper of struct year date to string converter that logs method calls.
/// </summary>
[InterceptorProxyClass(typeof(IToStringConverter), TypeArguments = [typeof(NullableWrapper<YearDate>)], LogWithType = typeof(NullableWrapperOfStructYearDateToStringConverter))]
partial class CallLoggerForNullableWrapperOfStructYearDateToStringConverter
{
}
