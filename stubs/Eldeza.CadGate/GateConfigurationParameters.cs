// Stand-in for the CAD host's plug-in gate (Eldeza.CadGate): what the plug-in's Configure returns to the gate.
using System;
using Prisarix.CadInterop.Diagnostics;
using Prisarix.CadInterop.Logging;
using Prisarix.Common.Logging;

namespace Prisarix.CadInterop
{
    /// <summary>
    /// The logger and dispatcher the gate uses for the plug-in, whether errors in plug-in code are
    /// reported to the user, and an optional observer of time spent in plug-in code.
    /// </summary>
    public sealed class GateConfigurationParameters
    {
        public GateConfigurationParameters(ILogger rootLogger, ILoggerLevelMonitor loggerLevelMonitor, IPrisarixDispatcher dispatcher, bool isClientCodeExceptionMustBeReported, IClientCodeObserver? clientCodeObserver)
        {
            RootLogger = rootLogger ?? throw new ArgumentNullException(nameof(rootLogger));
            LoggerLevelMonitor = loggerLevelMonitor ?? throw new ArgumentNullException(nameof(loggerLevelMonitor));
            Dispatcher = dispatcher ?? throw new ArgumentNullException(nameof(dispatcher));
            IsClientCodeExceptionMustBeReported = isClientCodeExceptionMustBeReported;
            ClientCodeObserver = clientCodeObserver;
        }

        public ILogger RootLogger { get; }

        public ILoggerLevelMonitor LoggerLevelMonitor { get; }

        public IPrisarixDispatcher Dispatcher { get; }

        public bool IsClientCodeExceptionMustBeReported { get; }

        public IClientCodeObserver? ClientCodeObserver { get; }
    }
}
