/*
 * Builds the logging proxy shell for ConcurrentValueObjectsComparatorsValidator. It rejects a null
 * target or logger and stores only the logger, as the validator has no members to forward.
 */
using Eldeza.Interceptors;
using System.Diagnostics;
using Prisarix.Common.Logging;

#pragma warning disable 612, 618

namespace Eldeza.ValueObjectsComparison
{
    [InterceptorProxyClass]
    [DebuggerStepThrough]
    internal sealed partial class CallLoggerForConcurrentValueObjectsComparatorsValidator
    {
        private readonly ILogger _logger;
        internal CallLoggerForConcurrentValueObjectsComparatorsValidator(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            this._logger = logger;
        }

    }
}
