using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Constructions.Commands
{
    /// <summary>
    /// Analyzes how existing instances can be mapped into a construction tree.
    /// </summary>
    public sealed class AnalyzeConstructionMappingsCommand : IFallibleRepositoryCommand<ConstructionMappingsAnalysis>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyzeConstructionMappingsCommand"/> class.
        /// </summary>
        /// <param name="hostProductId">The product containing the construction tree.</param>
        /// <param name="instanceToMapIds">The existing instances to analyze.</param>
        public AnalyzeConstructionMappingsCommand(ModelId hostProductId, ConstantSet<ProductInstanceId> instanceToMapIds)
        {
            // An uninitialized set throws; an empty set passes and yields an analysis over no
            // instances.
            Guard.ThrowIf.Argument.IsStructNotInitialized(instanceToMapIds.IsValid, nameof(instanceToMapIds));
            HostProductId = hostProductId;
            InstanceToMapIds = instanceToMapIds;
        }

        /// <summary>
        /// Gets the command name.
        /// </summary>
        public string Name
            => Resources.Strings.AnalyzeConstructionMappingsCommand;
        /// <summary>
        /// Product containing the construction tree that the instances would map into.
        /// </summary>
        public ModelId HostProductId { get; }
        /// <summary>
        /// Instances to map; a set, so each instance appears at most once.
        /// </summary>
        public ConstantSet<ProductInstanceId> InstanceToMapIds { get; }
    }
}
