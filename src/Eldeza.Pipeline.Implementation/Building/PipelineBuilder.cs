/*
 * Collects block registrations and then builds a pipeline controller from them. Each Register call
 * creates a fresh registration token and stores data for it, tagged with the priority current at
 * that moment. Build closes the builder to further registrations and instantiates every
 * registration through the shared RegistrationContext. From the created blocks it derives the
 * controllers per registration, a map from each block to its dependents, and the reversed
 * instantiation order. These go to the injected factory together with the diagnostics listener and
 * work counters.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Eldeza.Container;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Pipeline.Building;
using IRegistration = Eldeza.Pipeline.Building.IRegistration;
using Eldeza.Pipeline.Diagnostics;
using Eldeza.Pipeline.Implementation.Diagnostics;


namespace Eldeza.Pipeline.Implementation.Building
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class PipelineBuilder : IPipelineBuilder
    {
        private readonly IFactory<PipelineBuildingParameters, IPipelineController> _pipelineControllerFactory;
        private readonly IConcurrentPipelineDiagnosticsListener? _diagnosticsListener;
        /// <summary>
        /// Null unless the selected listener asks for the TactsAndWorkCounters level.
        /// </summary>
        private readonly ConcurrentPipelineWorkCountersRegistry? _workCounters;
        private readonly RegistrationContext _registrationContext;
        /// <summary>
        /// Set by Build and never cleared, so a builder accepts registrations only before its first
        /// Build call.
        /// </summary>
        private bool _buildingStarted;
        /// <summary>
        /// Holds the enum's default until SetRegistrationsPriority is called; each registration
        /// captures the value current at its Register call, so later changes do not affect earlier
        /// registrations.
        /// </summary>
        private BlockPriority _currentPriority;


        public PipelineBuilder(
            IFactory<PipelineBuildingParameters, IPipelineController> pipelineControllerFactory,
            IReadOnlyCollection<IConcurrentPipelineDiagnosticsListener> diagnosticsListeners)
        {
            Guard.ThrowIf.Argument.IsNull(pipelineControllerFactory, nameof(pipelineControllerFactory));
            Guard.ThrowIf.Argument.IsNull(diagnosticsListeners, nameof(diagnosticsListeners));

            _pipelineControllerFactory = pipelineControllerFactory;
            // Detailed counters exist only when the single selected listener asks for the
            // TactsAndWorkCounters level; otherwise no counting decorators are created.
            _diagnosticsListener = PipelineDiagnosticsListenerSelector.SelectSingleOrNull(diagnosticsListeners);
            _workCounters = _diagnosticsListener is { Level: PipelineDiagnosticsLevel.TactsAndWorkCounters } listener
                ? new ConcurrentPipelineWorkCountersRegistry(listener.TactTopBlockCount)
                : null;
            // The same registry reaches the context, which hands out per-block counters through
            // CreateBlockCounters, or null when counting is off.
            _registrationContext = new RegistrationContext(_workCounters);
        }


        public void SetRegistrationsPriority(BlockPriority priority)
        {
            _currentPriority = priority;
        }
        
        
        public IRegistration<TBlock, TInput, TOutput> RegisterBlock<TBlock, TInput, TOutput>
            (Func<IDependenciesContext, IConcurrentCalculationBlock<TInput, TOutput>> registrator)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            Guard.ThrowIf.Argument.IsNull(registrator, nameof(registrator));
            ThrowIfBuildingStarted();
            
            var registration = new Registration<TBlock, TInput, TOutput>();
            // The boolean passed here is false; the light-weight variants pass true, and the
            // non-pure variants also pass their start values.
            _registrationContext.AddRegistration(registration, new RegistrationData<TInput, TOutput>(registrator, false, _currentPriority));
            return registration;
        }


        public IRegistration<TBlock, TInput, TOutput> RegisterLightWeightNonPureBlock<TBlock, TInput, TOutput>
            (Func<IDependenciesContext, IConcurrentCalculationBlock<TInput, TOutput>> registrator,
                IReadOnlyCollection<TInput> valuesToEvaluateOnStart)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            // The start values are checked before the registrator, so a call with both null
            // reports valuesToEvaluateOnStart.
            Guard.ThrowIf.Argument.IsNull(valuesToEvaluateOnStart, nameof(valuesToEvaluateOnStart));
            Guard.ThrowIf.Argument.IsNull(registrator, nameof(registrator));
            ThrowIfBuildingStarted();
            
            var registration = new Registration<TBlock, TInput, TOutput>();
            _registrationContext.AddRegistration(registration, new RegistrationData<TInput, TOutput>(registrator, true, valuesToEvaluateOnStart, _currentPriority));
            return registration;
        }



        public IRegistration<TBlock, TInput, TOutput> RegisterLightWeightBlock<TBlock, TInput, TOutput>
            (Func<IDependenciesContext, IConcurrentCalculationBlock<TInput, TOutput>> registrator)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            Guard.ThrowIf.Argument.IsNull(registrator, nameof(registrator));
            ThrowIfBuildingStarted();
            
            var registration = new Registration<TBlock, TInput, TOutput>();
            _registrationContext.AddRegistration(registration, new RegistrationData<TInput, TOutput>(registrator, true, _currentPriority));
            return registration;
        }


        public IRegistration<TBlock, TInput, TOutput> RegisterNonPureBlock<TBlock, TInput, TOutput>(
            Func<IDependenciesContext, IConcurrentCalculationBlock<TInput, TOutput>> registrator,
            IReadOnlyCollection<TInput> valuesToEvaluateOnStart)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            Guard.ThrowIf.Argument.IsNull(valuesToEvaluateOnStart, nameof(valuesToEvaluateOnStart));
            Guard.ThrowIf.Argument.IsNull(registrator, nameof(registrator));
            ThrowIfBuildingStarted();

            var registration = new Registration<TBlock, TInput, TOutput>();
            // This constructor overload takes no boolean, unlike the other three registration
            // methods.
            _registrationContext.AddRegistration(registration, new RegistrationData<TInput, TOutput>(registrator, valuesToEvaluateOnStart, _currentPriority));
            return registration;
        }


        public IPipelineController Build(ILifetime lifetime)
        {
            Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
            // Set before any work is done, so the builder stays closed even if instantiation below
            // throws.
            _buildingStarted = true;

            // Every registration is instantiated here, and registrators may reach other
            // registrations through dependency declarations, so the instantiation order is read
            // only after this completes.
            var dependenciesMap = _registrationContext.GetAllRegistrations()
                .ToDictionary(data => data.Item1, data => data.Item2.GetOrCreateInstance(_registrationContext));

            // The list is the context's recorded instantiation order, reversed.
            var controllersList = _registrationContext.GetInstantiationOrder()
                .Select(data => data.GetOrCreateInstance(_registrationContext).BlockController)
                .Reverse().ToList();

            var parameters = new PipelineBuildingParameters(
                dependenciesMap.ToDictionary(pair => pair.Key, pair => pair.Value.BlockController),
                BuildDependentBlocksMap(dependenciesMap),
                controllersList,
                _diagnosticsListener,
                _workCounters);
            
            return _pipelineControllerFactory.Create(lifetime, parameters);
        }


        /// <summary>
        /// Inverts the dependency edges. If A depends on B and C, and D depends on B, the result is
        /// B: [A, D] and C: [A]. Blocks that nothing depends on get no key.
        /// </summary>
        private IReadOnlyDictionary<IBlockController, IReadOnlyList<IBlockController>> BuildDependentBlocksMap(
            IReadOnlyDictionary<IRegistration, ICreatedInfo> dependenciesMap)
        {
            var map = new Dictionary<IBlockController, List<IBlockController>>();
            foreach (var (_, info) in dependenciesMap)
            {
                var blockController = info.BlockController;
                foreach (var dependency in info.Dependencies)
                    map.GetOrAdd(dependency, () => new List<IBlockController>()).Add(blockController);
            }
            
            return map.ToDictionary(pair => pair.Key, pair => (IReadOnlyList<IBlockController>)pair.Value);
        }


        private void ThrowIfBuildingStarted()
        {
            if (_buildingStarted)
                throw new InvalidOperationException(
                    $"Can't add registrations when building already started");
        }
    }
}
