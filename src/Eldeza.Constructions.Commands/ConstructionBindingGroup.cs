using System;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.Commands
{
    /// <summary>
    /// Groups source objects that should be bound to the same construction.
    /// </summary>
    public sealed class ConstructionBindingGroup
    {
        /// <summary>
        /// The group must hold at least one instance; a zero count throws.
        /// </summary>
        public ConstructionBindingGroup(ProductId constructionProduct, ConstructionPath sourceConstructionPath, TransformationMatrix sourcePlacement, ConstantList<CloneSourceObject> instances, bool keepsSourceBindingWhenNotFound)
        {
            // The construction product must be initialized.
            Guard.ThrowIf.Argument.IsStructNotInitialized(!constructionProduct.IsEmpty(), nameof(constructionProduct));
            // Path and placement must be non-null because they locate the source construction.
            Guard.ThrowIf.Argument.IsNull(sourceConstructionPath, nameof(sourceConstructionPath));
            Guard.ThrowIf.Argument.IsNull(sourcePlacement, nameof(sourcePlacement));
            Guard.ThrowIf.Argument.IsStructNotInitialized(instances.IsValid, nameof(instances));
            // An empty group is rejected rather than kept as a group with no members.
            Guard.ThrowIf.Argument.IsZero(instances.Count, nameof(instances));
            ConstructionProduct = constructionProduct;
            SourceConstructionPath = sourceConstructionPath;
            SourcePlacement = sourcePlacement;
            Instances = instances;
            // When set, already-bound children keep their source construction if no compatible
            // construction is found.
            KeepsSourceBindingWhenNotFound = keepsSourceBindingWhenNotFound;
        }

        /// <summary>
        /// Gets the construction product required by the construction mapping.
        /// </summary>
        public ProductId ConstructionProduct { get; }

        /// <summary>
        /// Gets the nearest construction path in the copied branch.
        /// </summary>
        public ConstructionPath SourceConstructionPath { get; }

        /// <summary>
        /// Gets the source placement of the object family.
        /// </summary>
        public TransformationMatrix SourcePlacement { get; }

        /// <summary>
        /// Gets the source objects in this group.
        /// </summary>
        public ConstantList<CloneSourceObject> Instances { get; }

        /// <summary>
        /// Gets a value indicating whether already-bound children should keep their source construction when no compatible construction is available.
        /// </summary>
        public bool KeepsSourceBindingWhenNotFound { get; }
    }
}
