using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Constructions.Commands
{
    /// <summary>
    /// Analyzes objects bound to constructions when the clone destination has no construction tree.
    /// </summary>
    public sealed class AnalyzeConstructionBindingsOutsideTreeCommand : IFallibleRepositoryCommand<ConstructionBindingsOutsideTreeAnalysis>
    {
        /// <summary>
        /// Rejects an uninitialized object set before the command is stored; an initialized but
        /// empty set is still accepted.
        /// </summary>
        public AnalyzeConstructionBindingsOutsideTreeCommand(ModelId hostProductId, ConstantSet<ProductInstanceId> objectIds)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(objectIds.IsValid, nameof(objectIds));
            HostProductId = hostProductId;
            ObjectIds = objectIds;
        }

        /// <summary>
        /// Gets the command name.
        /// </summary>
        public string Name
            => Resources.Strings.AnalyzeConstructionBindingsOutsideTreeCommand;
        /// <summary>
        /// The product whose construction context is being analyzed for the bound objects.
        /// </summary>
        public ModelId HostProductId { get; }
        /// <summary>
        /// Objects whose current construction bindings are analyzed; never an uninitialized set
        /// once constructed.
        /// </summary>
        public ConstantSet<ProductInstanceId> ObjectIds { get; }
    }
}
