using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Constructions.Commands
{
    /// <summary>
    /// Analyzes whether a new root construction can be added to a product.
    /// </summary>
    public sealed class AnalyzeNewRootConstructionCommand : IFallibleRepositoryCommand<NewRootConstructionAnalysis>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyzeNewRootConstructionCommand"/> class.
        /// </summary>
        /// <param name="productId">Specifies the product identifier.</param>
        /// <param name="newRootConstructionId">Specifies the construction identifier.</param>
        public AnalyzeNewRootConstructionCommand(ModelId productId, ModelId newRootConstructionId)
        {
            // Neither identifier is validated here, unlike the instance-based commands in this
            // namespace.
            ProductId = productId;
            NewRootConstructionId = newRootConstructionId;
        }

        /// <summary>
        /// Gets the command name.
        /// </summary>
        public string Name
            => Resources.Strings.AnalyzeNewRootConstructionCommand;
        /// <summary>
        /// Product that would receive the new root construction.
        /// </summary>
        public ModelId ProductId { get; }
        /// <summary>
        /// Construction proposed as the new root.
        /// </summary>
        public ModelId NewRootConstructionId { get; }
    }
}
