namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

using Eldeza.Interceptors;
using Prisarix.Common.Logging;

/// <summary>
/// Represents the parametric graphic state to string converter that logs method calls.
/// </summary>
[InterceptorProxyClass(typeof(IToStringConverter), TypeArguments = [typeof(ParametricGraphicState)], LogWithType = typeof(ParametricGraphicStateToStringConverter))]
partial class CallLoggerForParametricGraphicStateToStringConverter
{
}
