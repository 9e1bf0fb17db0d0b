using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Constructions.Commands
{
    /// <summary>
    /// Analyzes how one existing instance can be mapped into another construction tree.
    /// </summary>
    public sealed class AnalyzeConstructionMappingCommand : IFallibleRepositoryCommand<ConstructionMappingAnalysis>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyzeConstructionMappingCommand"/> class.
        /// </summary>
        /// <param name="instanceToMapId">The instance whose construction mapping should be analyzed.</param>
        public AnalyzeConstructionMappingCommand(ProductInstanceId instanceToMapId)
        {
            // The single instance must be initialized; an empty or invalid identifier throws here,
            // so the handler never sees it.
            Guard.ThrowIf.Argument.IsStructNotInitialized(instanceToMapId.IsValid, nameof(instanceToMapId));
            InstanceToMapId = instanceToMapId;
        }

        /// <summary>
        /// Gets the command name.
        /// </summary>
        public string Name
            => Resources.Strings.AnalyzeConstructionMappingCommand;
        /// <summary>
        /// The instance whose possible construction mapping is analyzed.
        /// </summary>
        public ProductInstanceId InstanceToMapId { get; }
    }
}
