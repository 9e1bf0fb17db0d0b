using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Constructions.Commands
{
    /// <summary>
    /// Binds products to a construction.
    /// </summary>
    public sealed class BindObjectsToConstructionCommand : IFallibleRepositoryCommand<EmptyOutput>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BindObjectsToConstructionCommand"/> class.
        /// </summary>
        /// <param name="objectToBindIds">Identifiers of products to be bind.</param>
        /// <param name="constructionId">The construction identifier the objects will be bound to.</param>
        public BindObjectsToConstructionCommand(ConstantSet<ProductInstanceId> objectToBindIds, ProductInstanceId constructionId)
        {
            // The object set must be initialized; an empty set is still allowed.
            Guard.ThrowIf.Argument.IsStructNotInitialized(objectToBindIds.IsValid, nameof(objectToBindIds));
            // Any construction identifier other than ProductInstanceId.Empty passes, because Empty
            // is the value that means unbind elsewhere.
            Guard.ThrowIf.Argument.IsStructNotInitialized(constructionId != ProductInstanceId.Empty, nameof(constructionId));
            ObjectToBindIds = objectToBindIds;
            ConstructionId = constructionId;
        }

        /// <summary>
        /// Gets the command name.
        /// </summary>
        public string Name
            => Resources.Strings.BindObjectsToConstructionCommand;
        /// <summary>
        /// Products to bind to the construction.
        /// </summary>
        public ConstantSet<ProductInstanceId> ObjectToBindIds { get; }
        /// <summary>
        /// Target construction; never ProductInstanceId.Empty.
        /// </summary>
        public ProductInstanceId ConstructionId { get; }
    }
}
