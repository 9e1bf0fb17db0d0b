using System.Diagnostics.CodeAnalysis;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Functional;

namespace Eldeza.Constructions
{
    /// <summary>
    /// The new-tree side of the factored root replacement plan.
    /// </summary>
    public sealed class RootReplacementNewTree
    {
        /// <summary>
        /// Optional same-place pairs keyed by product instance ID; the constructor accepts the
        /// value as given without a validity guard, so callers must handle an absent pair map.
        /// </summary>
        private readonly Optional<ConstantDictionary<ProductInstanceId, NewTreePlace>> _samePlacePairs;
        /// <summary>
        /// Creates a new-tree description.
        /// </summary>
        /// <param name="newPlaces">New constructions in traversal order.</param>
        internal RootReplacementNewTree(ConstantList<NewPlace> newPlaces, Optional<ConstantDictionary<ProductInstanceId, NewTreePlace>> samePlacePairs)
        {
            // An uninitialized (default) list is rejected, while an initialized empty list is
            // accepted and describes a new tree with no placements.
            Guard.ThrowIf.Argument.IsStructNotInitialized(newPlaces.IsValid, nameof(newPlaces));

            NewPlaces = newPlaces;
            _samePlacePairs = samePlacePairs;
        }
        /// <summary>
        /// Gets new construction placements.
        /// </summary>
        public ConstantList<NewPlace> NewPlaces { get;}

        /// <summary>
        /// A construction in the new tree.
        /// </summary>
        public sealed class NewPlace
        {
            /// <summary>
            /// Nullable on purpose: a placement may have no storable instance, and
            /// TryGetConstruction reports that case as false instead of throwing.
            /// </summary>
            private readonly IReadOnlyProductInstance? _construction;
            /// <summary>
            /// Null when the owning old instance was not mapped; TryGetInstanceInOwnerProduct turns
            /// that into a false result.
            /// </summary>
            private readonly IReadOnlyProductInstance? _instanceInOwnerProduct;
            /// <summary>
            /// Creates a new-tree construction entry.
            /// </summary>
            /// <param name="place">New-tree construction place.</param>
            /// <param name="product">Construction product.</param>
            /// <param name="construction">Product instance to store, or <see langword="null"/> when none is available.</param>
            /// <param name="instanceInOwnerProduct">Old product instance that owns this target when it was also mapped.</param>
            /// <param name="kind">Construction relationship kind.</param>
            /// <param name="path">New-tree construction path.</param>
            /// <param name="placementInNewRoot">Placement of the construction inside the new root product.</param>
            /// <param name="readFields">New-tree field values used as calculation inputs.</param>
            internal NewPlace(
                NewTreePlace place,
                IReadOnlyProduct product,
                IReadOnlyProductInstance? construction,
                IReadOnlyProductInstance? instanceInOwnerProduct,
                ConstructionKind kind,
                ConstructionPath path,
                TransformationMatrix placementInNewRoot,
                ConstantList<ReadField> readFields)
            {
                // Value-type arguments are checked with IsValid because a default struct cannot be
                // caught by a null check.
                Guard.ThrowIf.Argument.IsStructNotInitialized(place.IsValid, nameof(place));
                Guard.ThrowIf.Argument.IsNull(product);
                Guard.ThrowIf.Argument.IsNull(path);
                Guard.ThrowIf.Argument.IsNull(placementInNewRoot);
                // An empty read-field list is allowed and means the new-tree formulas need no
                // inputs from this placement.
                Guard.ThrowIf.Argument.IsStructNotInitialized(readFields.IsValid, nameof(readFields));

                Place = place;
                Product = product;
                _construction = construction;
                _instanceInOwnerProduct = instanceInOwnerProduct;
                Kind = kind;
                Path = path;
                PlacementInNewRoot = placementInNewRoot;
                ReadFields = readFields;
            }
            /// <summary>
            /// Gets source placement in the new tree.
            /// </summary>
            public NewTreePlace Place { get;}
            /// <summary>
            /// Gets construction product.
            /// </summary>
            public IReadOnlyProduct Product { get;}
            /// <summary>
            /// Gets construction relationship kind.
            /// </summary>
            public ConstructionKind Kind { get;}
            /// <summary>
            /// Gets construction path in the new tree.
            /// </summary>
            public ConstructionPath Path { get;}
            /// <summary>
            /// Gets placement in the new root product.
            /// </summary>
            public TransformationMatrix PlacementInNewRoot { get;}
            /// <summary>
            /// Gets new-tree construction input fields.
            /// </summary>
            public ConstantList<ReadField> ReadFields { get;}
            /// <summary>
            /// Tries to get an instance that can be stored.
            /// </summary>
            /// <param name="construction">Receives the instance or <see langword="null"/>.</param>
            /// <returns><see langword="true"/> when an instance is available; otherwise, <see langword="false"/>.</returns>
            public bool TryGetConstruction([NotNullWhen(true)] out IReadOnlyProductInstance? construction)
            {
                // The NotNullWhen(true) contract holds because the result is derived from the same
                // value that is returned through the out parameter.
                construction = _construction;
                return construction != null;
            }
            /// <summary>
            /// Tries to get a mapped root for owner rewriting.
            /// </summary>
            /// <param name="instanceInOwnerProduct">Receives the mapped root or <see langword="null"/>.</param>
            /// <returns><see langword="true"/> when a mapped root is available; otherwise, <see langword="false"/>.</returns>
            public bool TryGetInstanceInOwnerProduct([NotNullWhen(true)] out IReadOnlyProductInstance? instanceInOwnerProduct)
            {
                // Same pattern as TryGetConstruction: false always comes with a null out value, so
                // callers need no separate null check.
                instanceInOwnerProduct = _instanceInOwnerProduct;
                return instanceInOwnerProduct != null;
            }
        }

        /// <summary>
        /// A field value needed by new-tree formulas.
        /// </summary>
        public readonly struct ReadField
        {
            /// <summary>
            /// Creates a read-field.
            /// </summary>
            /// <param name="fieldId">New-tree field ID.</param>
            /// <param name="kind">Normalization requested by the calculation owner.</param>
            internal ReadField(InstanceFieldId fieldId, RootReplacementOldTree.ReadPropertyKind kind)
            {
                // No guard here: both arguments are value types, and the kind reuses the old-tree
                // enum so reads on both sides share one normalization scheme.
                FieldId = fieldId;
                Kind = kind;
            }
            /// <summary>
            /// Gets the field ID.
            /// </summary>
            public InstanceFieldId FieldId { get;}
            /// <summary>
            /// Gets the read normalization.
            /// </summary>
            public RootReplacementOldTree.ReadPropertyKind Kind { get;}
        }
    }
}
