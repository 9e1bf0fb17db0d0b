using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Constructions.Commands
{
    /// <summary>
    /// Represents a request to bind objects to a construction or unbind them.
    /// </summary>
    public sealed class ConstructionBindingChange
    {
        /// <summary>
        /// ProductInstanceId.Empty marks an unbind request; any other value is the target
        /// construction.
        /// </summary>
        private readonly ProductInstanceId _constructionId;

        /// <summary>
        /// Private so that BindTo and Unbind decide whether the construction is set or Empty.
        /// </summary>
        private ConstructionBindingChange(ConstantSet<ProductInstanceId> objectIds, ProductInstanceId constructionId)
        {
            // The same set is kept as given.
            ObjectIds = objectIds;
            // Read back only through TryGetConstructionId.
            _constructionId = constructionId;
        }

        /// <summary>
        /// Gets the object identifiers whose binding should change.
        /// </summary>
        public ConstantSet<ProductInstanceId> ObjectIds { get; }

        /// <summary>
        /// Creates a request to bind objects to a construction.
        /// </summary>
        /// <param name="objectIds">The object identifiers whose binding should change.</param>
        /// <param name="constructionId">The construction identifier to bind the objects to.</param>
        /// <returns>The ConstructionBindingChange instance.</returns>
        public static ConstructionBindingChange BindTo(ConstantSet<ProductInstanceId> objectIds, ProductInstanceId constructionId)
        {
            // An uninitialized object set throws; an empty set is allowed.
            Guard.ThrowIf.Argument.IsStructNotInitialized(objectIds.IsValid, nameof(objectIds));
            // A valid target is required so that the result cannot look like an unbind.
            Guard.ThrowIf.Argument.IsStructNotInitialized(constructionId.IsValid, nameof(constructionId));
            return new(objectIds, constructionId);
        }

        /// <summary>
        /// Creates a request to unbind objects.
        /// </summary>
        /// <param name="objectIds">The object identifiers to unbind.</param>
        /// <returns>The ConstructionBindingChange instance.</returns>
        public static ConstructionBindingChange Unbind(ConstantSet<ProductInstanceId> objectIds)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(objectIds.IsValid, nameof(objectIds));
            // Stores Empty as the construction, so TryGetConstructionId returns false for this
            // request.
            return new(objectIds, ProductInstanceId.Empty);
        }

        /// <summary>
        /// Gets the construction identifier when this is a bind operation.
        /// </summary>
        /// <param name="constructionId">When the method succeeds, contains the target construction identifier.</param>
        /// <returns><c>true</c> when this request binds objects; otherwise, <c>false</c>.</returns>
        public bool TryGetConstructionId(out ProductInstanceId constructionId)
        {
            // The out value is assigned even for an unbind, where it is Empty.
            constructionId = _constructionId;
            // Returns true only when the request binds objects to a construction.
            return constructionId.IsValid;
        }
    }
}
