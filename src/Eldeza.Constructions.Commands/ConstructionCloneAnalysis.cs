using System.Diagnostics.CodeAnalysis;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.Commands
{
    /// <summary>
    /// Describes one selected instance excluded because its branch lies inside construction subtree.
    /// </summary>
    public sealed class ConstructionCloneExcludedInstanceWithTree
    {
        /// <summary>
        /// Optional and stored as given.
        /// </summary>
        private readonly Optional<string> _removedConstructionName;

        /// <summary>
        /// Only the instance is required; the removed construction name may be None.
        /// </summary>
        public ConstructionCloneExcludedInstanceWithTree(CloneSourceObject instance, Optional<string> removedConstructionName)
        {
            Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));
            Instance = instance;
            _removedConstructionName = removedConstructionName;
        }

        /// <summary>
        /// Gets the excluded clone source or nested clone source.
        /// </summary>
        public CloneSourceObject Instance { get; }

        /// <summary>
        /// Gets the name of the removed construction the instance was mapped to, when it is known.
        /// </summary>
        public bool TryGetRemovedConstructionName([MaybeNullWhen(false)] out string removedConstructionName)
        {
            removedConstructionName = _removedConstructionName.HasValue ? _removedConstructionName.Value : null;
            return removedConstructionName is not null;
        }
    }

    /// <summary>
    /// Groups mapped non-construction instances from one source product.
    /// </summary>
    public sealed class ConstructionCloneMappingGroup
    {
        /// <summary>
        /// Null for both unmapped factories; TryGetSourceConstructionPath relies on this null.
        /// </summary>
        private readonly ConstructionPath _sourceConstructionPath;
        /// <summary>
        /// Set only by ForMappedToRemovedConstruction; None elsewhere.
        /// </summary>
        private readonly Optional<string> _removedConstructionName;

        /// <summary>
        /// Private so that the three factories keep the path, flag and name combinations
        /// consistent.
        /// </summary>
        private ConstructionCloneMappingGroup(string productName, ConstructionPath sourceConstructionPath, bool isMappedToRemovedConstruction, Optional<string> removedConstructionName, TransformationMatrix sourcePlacement, ConstantList<CloneSourceObject> instances, ConstantList<ConstructionCandidate> candidates)
        {
            ProductName = productName;
            _sourceConstructionPath = sourceConstructionPath;
            IsMappedToRemovedConstruction = isMappedToRemovedConstruction;
            _removedConstructionName = removedConstructionName;
            SourcePlacement = sourcePlacement;
            Instances = instances;
            Candidates = candidates;
        }

        /// <summary>
        /// Gets the source product display name.
        /// </summary>
        public string ProductName { get; }

        /// <summary>
        /// Gets whether the current source construction was removed from the copied branch.
        /// </summary>
        public bool IsMappedToRemovedConstruction { get; }

        /// <summary>
        /// Gets the source placement of the object family.
        /// </summary>
        public TransformationMatrix SourcePlacement { get; }
        /// <summary>
        /// Source objects in this group; ForMapped requires at least one, and the other factories
        /// always put in exactly one.
        /// </summary>
        public ConstantList<CloneSourceObject> Instances { get; }

        /// <summary>
        /// Gets construction candidates that can be used when mapping these instances.
        /// </summary>
        public ConstantList<ConstructionCandidate> Candidates { get; }

        /// <summary>
        /// Creates a mapped group.
        /// </summary>
        public static ConstructionCloneMappingGroup ForMapped(string productName, ConstructionPath sourceConstructionPath, TransformationMatrix sourcePlacement, ConstantList<CloneSourceObject> instances, ConstantList<ConstructionCandidate> candidates)
        {
            // The product name must be non-null; an empty string is allowed.
            Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));
            Guard.ThrowIf.Argument.IsNull(sourceConstructionPath, nameof(sourceConstructionPath));
            Guard.ThrowIf.Argument.IsNull(sourcePlacement, nameof(sourcePlacement));
            Guard.ThrowIf.Argument.IsStructNotInitialized(instances.IsValid, nameof(instances));
            // A mapped group must contain at least one instance.
            Guard.ThrowIf.Argument.IsZero(instances.Count, nameof(instances));
            // The candidate list must be initialized; it may be empty.
            Guard.ThrowIf.Argument.IsStructNotInitialized(candidates.IsValid, nameof(candidates));
            // Only this factory stores a source path, so TryGetSourceConstructionPath returns true
            // only for mapped groups.
            return new(productName, sourceConstructionPath, false, Optional<string>.None, sourcePlacement, instances, candidates);
        }

        /// <summary>
        /// Creates an unmapped group with candidate constructions.
        /// </summary>
        public static ConstructionCloneMappingGroup ForUnmapped(CloneSourceObject instance, string productName, TransformationMatrix sourcePlacement, ConstantList<ConstructionCandidate> candidates)
        {
            Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));
            Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));
            Guard.ThrowIf.Argument.IsNull(sourcePlacement, nameof(sourcePlacement));
            Guard.ThrowIf.Argument.IsStructNotInitialized(candidates.IsValid, nameof(candidates));
            // Passes a null path and a false removed flag, so the group holds just this one
            // instance.
            return new(productName, null, false, Optional<string>.None, sourcePlacement, ConstantList.Create(instance), candidates);
        }

        /// <summary>
        /// Creates an unmapped group caused by deleted construction ownership.
        /// </summary>
        public static ConstructionCloneMappingGroup ForMappedToRemovedConstruction(CloneSourceObject instance, string productName, Optional<string> removedConstructionName, TransformationMatrix sourcePlacement, ConstantList<ConstructionCandidate> candidates)
        {
            Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));
            Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));
            Guard.ThrowIf.Argument.IsNull(sourcePlacement, nameof(sourcePlacement));
            Guard.ThrowIf.Argument.IsStructNotInitialized(candidates.IsValid, nameof(candidates));
            // Passes a null path and sets the removed flag, with the given optional construction
            // name.
            return new(productName, null, true, removedConstructionName, sourcePlacement, ConstantList.Create(instance), candidates);
        }

        /// <summary>
        /// Gets the current source path when the group belongs to the copied branch.
        /// </summary>
        public bool TryGetSourceConstructionPath([MaybeNullWhen(false)] out ConstructionPath sourceConstructionPath)
        {
            // The out value is null for unmapped groups.
            sourceConstructionPath = _sourceConstructionPath;
            // True only for groups made by ForMapped.
            return sourceConstructionPath is not null;
        }

        /// <summary>
        /// Gets the name of the removed construction the group's instance was mapped to, when it is known.
        /// </summary>
        public bool TryGetRemovedConstructionName([MaybeNullWhen(false)] out string removedConstructionName)
        {
            removedConstructionName = _removedConstructionName.HasValue ? _removedConstructionName.Value : null;
            return removedConstructionName is not null;
        }
    }

    /// <summary>
    /// Describes selected instances that cannot be used as a graph clone root.
    /// </summary>
    public sealed class ConstructionCloneRejectedRoots
    {
        /// <summary>
        /// Set only by ForDestinationThatCannotHoldTree; None for the other reasons.
        /// </summary>
        private readonly Optional<string> _errorDescription;

        /// <summary>
        /// Private so that each factory pairs its reason with the matching error description.
        /// </summary>
        private ConstructionCloneRejectedRoots(ConstantList<CloneSourceObject> roots, ConstructionCloneRootRejectionReason reason, Optional<string> errorDescription)
        {
            // Selected roots that were rejected.
            Roots = roots;
            // The rejection reason that matches the factory used.
            Reason = reason;
            _errorDescription = errorDescription;
        }

        /// <summary>
        /// Gets rejected selected instances.
        /// </summary>
        public ConstantList<CloneSourceObject> Roots { get; }

        /// <summary>
        /// Gets why selected instances cannot be used as a graph clone root.
        /// </summary>
        public ConstructionCloneRootRejectionReason Reason { get; }

        /// <summary>
        /// Gets why the destination cannot hold the tree, for that reason.
        /// </summary>
        public bool TryGetErrorDescription([MaybeNullWhen(false)] out string errorDescription)
        {
            errorDescription = _errorDescription.HasValue ? _errorDescription.Value : null;
            return errorDescription is not null;
        }

        /// <summary>
        /// Creates an analysis for a destination graph that already has a construction root.
        /// </summary>
        public static ConstructionCloneRejectedRoots ForDestinationWithRootConstruction(ConstantList<CloneSourceObject> roots)
        {
            // The roots must be initialized and not empty.
            Guard.ThrowIf.Argument.IsStructNotInitialized(roots.IsValid, nameof(roots));
            Guard.ThrowIf.Argument.IsZero(roots.Count, nameof(roots));
            // No description is stored for this reason.
            return new(roots, ConstructionCloneRootRejectionReason.DestinationHasRootConstruction, Optional<string>.None);
        }

        /// <summary>
        /// Creates an analysis for a graph clone whose root selection contains several copied roots.
        /// </summary>
        public static ConstructionCloneRejectedRoots ForSeveralCopiedRoots(ConstantList<CloneSourceObject> roots)
        {
            // Requires a non-empty root list, as in every factory here.
            Guard.ThrowIf.Argument.IsStructNotInitialized(roots.IsValid, nameof(roots));
            Guard.ThrowIf.Argument.IsZero(roots.Count, nameof(roots));
            // No description is stored for this reason.
            return new(roots, ConstructionCloneRootRejectionReason.SeveralRootsCopied, Optional<string>.None);
        }

        /// <summary>
        /// Creates an analysis for a destination that cannot hold the selected source roots.
        /// </summary>
        public static ConstructionCloneRejectedRoots ForDestinationThatCannotHoldTree(ConstantList<CloneSourceObject> roots, string errorDescription)
        {
            // The roots must be initialized and not empty.
            Guard.ThrowIf.Argument.IsStructNotInitialized(roots.IsValid, nameof(roots));
            Guard.ThrowIf.Argument.IsZero(roots.Count, nameof(roots));
            // Only this reason requires a description; it must be non-null and may be empty.
            Guard.ThrowIf.Argument.IsNull(errorDescription, nameof(errorDescription));
            // The string is wrapped as a present Optional value.
            return new(roots, ConstructionCloneRootRejectionReason.DestinationCannotHoldTree, errorDescription);
        }
    }
}
