/*
 * Bridges the CAD host's input-point filter callback to at most one registered platform filter
 * listener. ProcessInputPoint checks its arguments, wraps the host environment through the factory
 * into the platform's extended environment, and passes both to the single listener found in the
 * shared listener holder. When no listener is registered, a fixed default result is returned
 * instead.
 */
namespace Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters
{
    using System.Linq;
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using Prisarix.CadInterop.Objects.Primitives;
    using Prisarix.CadInterop.Reactors.InputPointFiltering;
    using Prisarix.Common.Guard;
    using IInputPointFilter = Eldeza.CadPlatform.Reactors.InputPointFilters.IInputPointFilter;

    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class CadInputPointFilter : ICadInputPointFilter
    {
        /// <summary>
        /// Built once and shared by every call that finds no listener, so nothing is allocated on
        /// that path.
        /// </summary>
        private static readonly InputPointFilterResult DefaultInputPointResult = new InputPointFilterResult(
            false,
            CadPoint3D.Zero,
            true,
            false,
            string.Empty,
            false);

        private readonly IConcurrentReactorListenerHolder<IInputPointFilter> _reactorListenerHolder;
        private readonly IConcurrentCadEnvironmentFactory _cadEnvironmentFactory;

        public CadInputPointFilter(
            IConcurrentReactorListenerHolder<IInputPointFilter> reactorListenerHolder,
            IConcurrentCadEnvironmentFactory cadEnvironmentFactory)
        {
            ThrowIf.Argument.IsNull(reactorListenerHolder, nameof(reactorListenerHolder));
            ThrowIf.Argument.IsNull(cadEnvironmentFactory, nameof(cadEnvironmentFactory));
            _reactorListenerHolder = reactorListenerHolder;
            _cadEnvironmentFactory = cadEnvironmentFactory;
        }

        public InputPointFilterResult ProcessInputPoint(
            Prisarix.CadInterop.CadEnvironment cadEnvironment,
            InputPointFilterParameters inputPointMonitorParameters)
        {
            ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
            ThrowIf.Argument.IsNull(inputPointMonitorParameters, nameof(inputPointMonitorParameters));
            // The listener interface takes the extended environment rather than the raw host one,
            // so the host struct is converted before dispatch.
            var extendedCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);
            return ProcessInputPointFilterCallback(inputPointMonitorParameters, extendedCadEnvironment);
        }

        private InputPointFilterResult ProcessInputPointFilterCallback(InputPointFilterParameters inputPointMonitorParameters, CadEnvironment cadEnvironment)
        {
            // SingleOrDefault yields null for zero listeners but throws InvalidOperationException
            // if two or more are registered, so only one filter listener may be present at a time.
            var reactor = _reactorListenerHolder.GetListeners().SingleOrDefault();
            // A null listener falls through to DefaultInputPointResult via the null-conditional
            // call and the coalescing operator.
            return reactor?.ProcessInputPoint(cadEnvironment, inputPointMonitorParameters) ?? DefaultInputPointResult;
        }
    }
}
