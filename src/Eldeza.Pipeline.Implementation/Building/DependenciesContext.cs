/*
 * Collects the dependencies that one block declares while its registrator runs. Each declaration
 * looks up the target registration's data in the shared RegistrationContext and asks it to build
 * the edge at this context's required priority. It then records a fresh token mapped to the
 * returned dependency controller and adds the target's block controller to a set. After the
 * registrator returns, callers read both collections.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Eldeza.Pipeline.Building;


namespace Eldeza.Pipeline.Implementation.Building
{
    internal sealed class DependenciesContext : IDependenciesContext
    {
        private readonly RegistrationContext _registrationContext;
        /// <summary>
        /// The required priority is passed unchanged into every BuildDependency and
        /// BuildTaggableDependency call made through this context.
        /// </summary>
        private readonly BlockPriority _requiredPriority;

        /// <summary>
        /// Keys are new token objects with reference equality, one per declaration, so Add never
        /// collides, even when the same registration is declared twice.
        /// </summary>
        private readonly Dictionary<IDependency, IDependencyController> _dependencies = new();
        /// <summary>
        /// A set, so a block controller reached through several declarations is listed once.
        /// </summary>
        private readonly HashSet<IBlockController> _referencedBlocks = new();
        
        
        public DependenciesContext(RegistrationContext registrationContext, BlockPriority requiredPriority)
        {
            Guard.ThrowIf.Argument.IsNull(registrationContext, nameof(registrationContext));

            _registrationContext = registrationContext;
            _requiredPriority = requiredPriority;
        }
        
        
        public IReadOnlyDictionary<IDependency, IDependencyController> GetRegisteredDependencies() =>
            _dependencies;


        public IReadOnlyCollection<IBlockController> GetAllReferencedBlocks() =>
            _referencedBlocks;


        public IDependency<TBlock> DeclareDependency<TBlock, TInput, TOutput>
            (IRegistration<TBlock, TInput, TOutput> registration)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            Guard.ThrowIf.Argument.IsNull(registration, nameof(registration));

            // Throws InvalidOperationException when the registration was never added to the shared
            // context.
            var registrationData = _registrationContext.GetRegistrationData(registration);
            var (blockController, dependencyController) = registrationData.BuildDependency(_registrationContext, _requiredPriority);
            
            var dependency = new Dependency<TBlock>();
            _dependencies.Add(dependency, dependencyController);
            _referencedBlocks.Add(blockController);

            return dependency;
        }


        public IDependencyWithUpdatedState<TBlock> DeclareTaggableDependency<TBlock, TInput, TOutput>
            (IRegistration<TBlock, TInput, TOutput> registration)
            where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            Guard.ThrowIf.Argument.IsNull(registration, nameof(registration));
            
            var registrationData = _registrationContext.GetRegistrationData(registration);
            // Differs from DeclareDependency only in the build call used and the token type
            // returned.
            var (blockController, dependencyController) = registrationData.BuildTaggableDependency(_registrationContext, _requiredPriority);
            
            var dependency = new DependencyWithUpdatedState<TBlock>();
            _dependencies.Add(dependency, dependencyController);
            _referencedBlocks.Add(blockController);

            return dependency;
        }
    }
}
