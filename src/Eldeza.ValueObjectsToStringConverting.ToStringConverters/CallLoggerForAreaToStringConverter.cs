/*
 * Holds the inner converter and logger that the logging Convert and Type members in the other part
 * of this partial class use. Both constructor arguments are required: a null one throws before
 * either field is assigned.
 */
using System.Diagnostics;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed partial class CallLoggerForAreaToStringConverter
    : IToStringConverter
{
    private readonly IToStringConverter _toStringConverter;
    private readonly ILogger _logger;

    internal CallLoggerForAreaToStringConverter(IToStringConverter toStringConverter, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(toStringConverter, nameof(toStringConverter));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        _toStringConverter = toStringConverter;
    }
}
