using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Constructions.Commands
{
    /// <summary>
    /// Analyzes whether a product may receive a new root construction after its current root construction is removed or replaced.
    /// </summary>
    public sealed class AnalyzeRootConstructionReplacementCommand : IFallibleRepositoryCommand<RootConstructionReplacementAnalysis>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyzeRootConstructionReplacementCommand"/> class.
        /// </summary>
        /// <param name="productId">Specifies the product identifier.</param>
        public AnalyzeRootConstructionReplacementCommand(ModelId productId)
        {
            // The product identifier is stored without a validity check.
            ProductId = productId;
        }

        /// <summary>
        /// Gets the command name.
        /// </summary>
        public string Name
            => Resources.Strings.AnalyzeRootConstructionReplacementCommand;
        /// <summary>
        /// Product whose root construction would be removed or replaced.
        /// </summary>
        public ModelId ProductId { get; }
    }
}
