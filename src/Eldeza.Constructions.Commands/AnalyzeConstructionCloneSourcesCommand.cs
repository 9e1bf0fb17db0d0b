using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions.Commands
{
    /// <summary>
    /// Groups a clone command's selected instances to prepare a construction-aware clone.
    /// </summary>
    public sealed class AnalyzeConstructionCloneSourcesCommand : IRepositoryCommand<ConstructionCloneSourcesAnalysis>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyzeConstructionCloneSourcesCommand"/> class.
        /// </summary>
        /// <param name="destinationProductId">The product where the clone will be placed.</param>
        /// <param name="destinationViewId">The view where the clone will be placed.</param>
        /// <param name="sources">The information needed for the command.</param>
        public AnalyzeConstructionCloneSourcesCommand(ModelId destinationProductId, ViewId destinationViewId, ConstantList<CloneSourceInfo> sources)
        {
            // Only the source list is checked; the destination product and view identifiers are
            // stored as given, without a validity guard.
            Guard.ThrowIf.Argument.IsStructNotInitialized(sources.IsValid, nameof(sources));
            DestinationProductId = destinationProductId;
            DestinationViewId = destinationViewId;
            Sources = sources;
        }

        /// <summary>
        /// Gets the command name.
        /// </summary>
        public string Name
            => Resources.Strings.AnalyzeConstructionCloneSourcesCommand;
        /// <summary>
        /// Product that will receive the clone.
        /// </summary>
        public ModelId DestinationProductId { get; }
        /// <summary>
        /// View that will receive the clone.
        /// </summary>
        public ViewId DestinationViewId { get; }
        /// <summary>
        /// Selected clone sources to group; may be empty, but never an uninitialized list.
        /// </summary>
        public ConstantList<CloneSourceInfo> Sources { get; }
    }
}
