using System.Collections.Generic;
using Eldeza.Infrastructure.Implementation.Exceptions;

namespace Eldeza.CadLoader.ExceptionLogger
{
    /// <summary>
    /// The exception logger and the services built with it, which the application lifetime
    /// registers as instances so the rest of the plug-in shares them.
    /// </summary>
    internal sealed class ExceptionLoggerFactoryResult
    {
        internal ExceptionLoggerFactoryResult(ConcurrentExceptionLogger logger, IReadOnlyList<object> instancesForAdditionalRegistration)
        {
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            Guard.ThrowIf.Argument.IsNull(instancesForAdditionalRegistration, nameof(instancesForAdditionalRegistration));
            Logger = logger;
            InstancesForAdditionalRegistration = instancesForAdditionalRegistration;
        }

        public ConcurrentExceptionLogger Logger { get; }

        public IReadOnlyList<object> InstancesForAdditionalRegistration { get; }
    }
}
