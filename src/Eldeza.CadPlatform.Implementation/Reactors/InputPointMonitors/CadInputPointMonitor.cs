/*
 * Bridges the CAD host's input-point monitor callback to every registered platform monitor
 * listener and merges their tooltip text. MonitorInputPoint checks its arguments, converts the
 * host environment to the extended one, and returns an empty, non-appending result when the holder
 * has no listeners. Otherwise each listener is called in the order the holder yields them, and the
 * tooltip fragments they ask to append are concatenated into one result.
 */
namespace Eldeza.CadPlatform.Implementation.Reactors.InputPointMonitors
{
    using System.Text;
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using Prisarix.CadInterop.Reactors.InputPointMonitoring;
    using Prisarix.Common.Guard;
    using IInputPointMonitor = Eldeza.CadPlatform.Reactors.InputPointMonitors.IInputPointMonitor;

    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class CadInputPointMonitor : ICadInputPointMonitor
    {
        private readonly IConcurrentReactorListenerHolder<IInputPointMonitor> _reactorListenerHolder;
        private readonly IConcurrentCadEnvironmentFactory _cadEnvironmentFactory;

        public CadInputPointMonitor(
            IConcurrentReactorListenerHolder<IInputPointMonitor> reactorListenerHolder,
            IConcurrentCadEnvironmentFactory cadEnvironmentFactory)
        {
            ThrowIf.Argument.IsNull(cadEnvironmentFactory, nameof(cadEnvironmentFactory));
            ThrowIf.Argument.IsNull(reactorListenerHolder, nameof(reactorListenerHolder));
            _reactorListenerHolder = reactorListenerHolder;
            _cadEnvironmentFactory = cadEnvironmentFactory;
        }

        public InputPointMonitorResult MonitorInputPoint(
            Prisarix.CadInterop.CadEnvironment cadEnvironment,
            InputPointMonitorParameters inputPointMonitorParameters)
        {
            ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
            ThrowIf.Argument.IsNull(inputPointMonitorParameters, nameof(inputPointMonitorParameters));
            var extendedCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);
            // Short-circuits before the StringBuilder and the loop, giving the same outcome the
            // loop would give for no listeners.
            if (_reactorListenerHolder.NoListeners())
            {
                return new InputPointMonitorResult(false, string.Empty);
            }

            return ProcessInputPointMonitorCallback(inputPointMonitorParameters, extendedCadEnvironment);
        }

        private InputPointMonitorResult ProcessInputPointMonitorCallback(InputPointMonitorParameters inputPointMonitorParameters, CadEnvironment cadEnvironment)
        {
            var sb = new StringBuilder();
            // Every listener is called even after one has supplied text; no listener can stop the
            // others.
            foreach (var reactor in _reactorListenerHolder.GetListeners())
            {
                var result = reactor.MonitorInputPoint(cadEnvironment, inputPointMonitorParameters);
                if (result.AppendToTooltipString)
                {
                    // Fragments are joined with no separator. Example: listeners returning ("A",
                    // append) and ("B", no append) produce "A"; two appending "A" and "B" produce
                    // "AB".
                    sb.Append(result.AdditionalTooltipString);
                }
            }

            // The append flag follows the merged text, not the listeners' flags: if every
            // appending listener supplies an empty string, the result is false with empty text.
            return new InputPointMonitorResult(sb.Length != 0, sb.ToString());
        }
    }
}
