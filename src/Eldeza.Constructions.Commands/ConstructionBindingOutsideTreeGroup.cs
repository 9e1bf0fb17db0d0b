using System;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions.Commands
{
    /// <summary>
    /// Represents objects that should be bound to the same construction when it is created for the destination product.
    /// </summary>
    public sealed class ConstructionBindingOutsideTreeGroup
    {
        /// <summary>
        /// Optional and stored without validation; not exposed by a public member.
        /// </summary>
        private readonly Optional<string> _instanceWithTreeName;
        /// <summary>
        /// Optional and stored without validation; not exposed by a public member.
        /// </summary>
        private readonly Optional<ProductInstanceId> _levelByHeightId;

        /// <summary>
        /// Requires an initialized construction and at least one object; the two optional values
        /// are not checked.
        /// </summary>
        public ConstructionBindingOutsideTreeGroup(ProductInstanceId boundConstructionId, ConstantList<BoundObject> objects, Optional<string> instanceWithTreeName, Optional<ProductInstanceId> levelByHeightId)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(boundConstructionId.IsValid, nameof(boundConstructionId));
            Guard.ThrowIf.Argument.IsStructNotInitialized(objects.IsValid, nameof(objects));
            // A zero-length object list throws, so every group holds at least one object.
            Guard.ThrowIf.Argument.IsZero(objects.Count, nameof(objects));
            // Construction currently shared by all objects in the group.
            BoundConstructionId = boundConstructionId;
            // Objects in the group; never empty.
            Objects = objects;
            _instanceWithTreeName = instanceWithTreeName;
            _levelByHeightId = levelByHeightId;
        }

        /// <summary>
        /// Gets the construction currently used by the source objects.
        /// </summary>
        public ProductInstanceId BoundConstructionId { get; }

        /// <summary>
        /// Gets the source objects in this group.
        /// </summary>
        public ConstantList<BoundObject> Objects { get; }

        /// <summary>
        /// The name of the product instance whose inserted tree holds the bound construction, when it has one.
        /// </summary>
        public bool TryGetInstanceWithTreeName([NotNullWhen(true)] out string? name)
            => _instanceWithTreeName.TryGetValue(out name);

        /// <summary>
        /// The level of the tree the objects' height falls on, when one is found; the id is left as given otherwise.
        /// </summary>
        public bool TryGetLevelByHeight(ref ProductInstanceId levelId)
        {
            if (!_levelByHeightId.HasValue)
            {
                return false;
            }
            levelId = _levelByHeightId.Value;
            return true;
        }
    }
}
