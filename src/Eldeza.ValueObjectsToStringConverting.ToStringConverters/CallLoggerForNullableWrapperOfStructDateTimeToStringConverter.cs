namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System;

/// <summary>
/// Represents the nullable wrapper of struct DateTime to string converter that logs method calls.
/// </summary>
[InterceptorProxyClass(typeof(IToStringConverter), TypeArguments = [typeof(NullableWrapper<DateTime>)], LogWithType = typeof(NullableWrapperOfStructDateTimeToStringConverter))]
partial class CallLoggerForNullableWrapperOfStructDateTimeToStringConverter
{
}
