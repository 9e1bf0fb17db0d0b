/*
 * Holds one block's registrator and settings until the pipeline needs its controller, then creates
 * the controller once and caches it. GetOrCreateInstance runs the registrator with a dependencies
 * context and records the instantiation. It then builds a BlockController from the block and the
 * registered dependencies and stores it, with the referenced blocks, in _instance. BuildDependency
 * and BuildTaggableDependency reach that controller through GetControllerWithPriority, which may
 * create it and raises its priority to what the dependent requires, then wrap it in a plain or a
 * taggable dependency controller. The public constructors fix purity, lightness and start inputs
 * in different combinations, and each ends in the private one that checks the registrator.
 */
using System;
using System.Collections.Generic;
using Eldeza.Functional;
using Eldeza.Pipeline.Building;
using Prisarix.Common.Guard;


namespace Eldeza.Pipeline.Implementation.Building
{
    /// <summary>
    /// A registered block: runs its registrator once, when the pipeline is built, and creates its
    /// block controller; a block that others depend on is raised to the priority of its dependents.
    /// </summary>
    internal sealed class RegistrationData<TInput, TOutput> : IRegistrationData
    {
        /// <summary>
        /// Called from GetOrCreateInstance with a fresh dependencies context; it declares the
        /// block's dependencies and returns the block itself.
        /// </summary>
        private readonly Func<IDependenciesContext, IConcurrentCalculationBlock<TInput, TOutput>> _registrator;
        private readonly bool _isLightWeight;
        private readonly bool _isPure;
        /// <summary>
        /// Null for a pure block. The non-pure constructors check it, so a non-pure block has a
        /// collection here, which may be empty.
        /// </summary>
        private readonly IReadOnlyCollection<TInput>? _valuesToEvaluateOnStart;
        /// <summary>
        /// The priority given at registration. The dependencies context and the new controller both
        /// receive it, and the controller's own copy may be raised afterwards by dependents.
        /// </summary>
        private readonly BlockPriority _priority;
        /// <summary>
        /// Empty until GetOrCreateInstance succeeds, then holds the one created controller with its
        /// referenced blocks.
        /// </summary>
        private Optional<ICreatedInfo> _instance;


        /// <summary>
        /// A pure block: its outputs follow from its dependencies alone, so it is built only when
        /// asked for.
        /// </summary>
        public RegistrationData(
            Func<IDependenciesContext, IConcurrentCalculationBlock<TInput, TOutput>> registrator,
            bool isLightWeight,
            BlockPriority priority)
            : this(registrator, isLightWeight, true, null, priority)
        {
        }


        /// <summary>
        /// A non-pure block: the pipeline builds the given inputs at start and the changed ones
        /// after each invalidation.
        /// </summary>
        public RegistrationData(
            Func<IDependenciesContext, IConcurrentCalculationBlock<TInput, TOutput>> registrator,
            bool isLightWeight,
            IReadOnlyCollection<TInput> valuesToEvaluateOnStart,
            BlockPriority priority)
            : this(registrator, isLightWeight, false, valuesToEvaluateOnStart, priority)
        {
            // Runs after the chained constructors have stored the fields, so a null collection
            // still throws before the object reaches a caller.
            Guard.ThrowIf.Argument.IsNull(valuesToEvaluateOnStart, nameof(valuesToEvaluateOnStart));
        }


        /// <summary>
        /// Shorthand for a non-pure block that is not lightweight.
        /// </summary>
        public RegistrationData(
            Func<IDependenciesContext, IConcurrentCalculationBlock<TInput, TOutput>> registrator,
            IReadOnlyCollection<TInput> valuesToEvaluateOnStart,
            BlockPriority priority)
            : this(registrator, false, valuesToEvaluateOnStart, priority)
        {
        }


        private RegistrationData(
            Func<IDependenciesContext, IConcurrentCalculationBlock<TInput, TOutput>> registrator,
            bool isLightWeight,
            bool isPure,
            IReadOnlyCollection<TInput>? valuesToEvaluateOnStart,
            BlockPriority priority)
        {
            Guard.ThrowIf.Argument.IsNull(registrator, nameof(registrator));

            _registrator = registrator;
            _isLightWeight = isLightWeight;
            _isPure = isPure;
            _valuesToEvaluateOnStart = valuesToEvaluateOnStart;
            _priority = priority;
        }


        /// <summary>
        /// Reads the cache without creating anything, so it stays empty until the first
        /// GetOrCreateInstance succeeds.
        /// </summary>
        public Optional<ICreatedInfo> InstanceOrNull => _instance;


        public ICreatedInfo GetOrCreateInstance(RegistrationContext registrationContext)
        {
            Guard.ThrowIf.Argument.IsNull(registrationContext, nameof(registrationContext));

            // Later calls return the cached info, so every dependent that declares this block
            // shares one controller.
            if (_instance.HasValue)
            {
                return _instance.Value;
            }

            // The registrator declares the dependencies, which creates them first, so they come
            // before this block in the instantiation order.
            var dependenciesContext = new DependenciesContext(registrationContext, _priority);
            var block = _registrator(dependenciesContext);
            registrationContext.RegisterInstantiation(this);

            // The controller receives only the dependencies the context registered, while the
            // created info below keeps every block the context saw referenced.
            var blockController = new BlockController<TInput, TOutput>(
                block,
                dependenciesContext.GetRegisteredDependencies(),
                registrationContext.CreateBlockCounters(block.GetFormattedName()),
                _isLightWeight,
                _isPure,
                _priority,
                _valuesToEvaluateOnStart);
            ICreatedInfo instance = new CreatedInfo(blockController, dependenciesContext.GetAllReferencedBlocks());
            // Set last. If the registrator or the controller constructor throws, _instance stays
            // empty and the next call runs the registrator again.
            _instance = new Optional<ICreatedInfo>(instance);

            return instance;
        }


        /// <summary>
        /// Plain and taggable dependencies on this registration share one block controller; only
        /// the wrapping dependency controller differs.
        /// </summary>
        public DependencyData BuildDependency(RegistrationContext registrationContext, BlockPriority requiredPriority)
        {
            var blockController = GetControllerWithPriority(registrationContext, requiredPriority);

            return new DependencyData(blockController, new DependencyController<TInput, TOutput>(blockController));
        }


        public DependencyData BuildTaggableDependency(RegistrationContext registrationContext, BlockPriority requiredPriority)
        {
            var blockController = GetControllerWithPriority(registrationContext, requiredPriority);

            return new DependencyData(blockController, new TaggableDependencyController<TInput, TOutput>(blockController));
        }


        private BlockController<TInput, TOutput> GetControllerWithPriority(
            RegistrationContext registrationContext,
            BlockPriority requiredPriority)
        {
            // The cast holds because GetOrCreateInstance is the only place that fills _instance,
            // and it stores a BlockController<TInput, TOutput>.
            var blockController = (BlockController<TInput, TOutput>)GetOrCreateInstance(registrationContext).BlockController;
            // Priority is only raised. A block that holds a lower priority than a dependent
            // requires takes the required one, and a later lower requirement leaves it unchanged,
            // so the block ends at the highest priority any dependent asked for.
            if (blockController.Priority < requiredPriority)
            {
                blockController.Priority = requiredPriority;
            }

            return blockController;
        }


        /// <summary>
        /// The only ICreatedInfo this class creates, built from the controller and the referenced
        /// blocks.
        /// </summary>
        private sealed record CreatedInfo(
            IBlockController BlockController,
            IReadOnlyCollection<IBlockController> Dependencies) : ICreatedInfo;
    }
}
