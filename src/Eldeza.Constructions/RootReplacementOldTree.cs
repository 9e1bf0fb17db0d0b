using System.Diagnostics.CodeAnalysis;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions
{
    /// <summary>
    /// The old-tree side of the factored construction replacement plan.
    /// </summary>
    public sealed class RootReplacementOldTree
    {
        /// <summary>
        /// Creates an old-tree description.
        /// </summary>
        /// <param name="oldRootProduct">Old root product ID.</param>
        /// <param name="oldConstructions">Old construction entries in traversal order.</param>
        /// <param name="insertionOwners">Potential owners of inserted images.</param>
        internal RootReplacementOldTree(
            ProductId oldRootProduct,
            ConstantList<OldConstruction> oldConstructions,
            ConstantList<InsertionOwner> insertionOwners)
        {
            // All three arguments are structs: the product id is checked through IsEmpty, the lists through IsValid; empty lists
            // pass, and only default instances are rejected.
            Guard.ThrowIf.Argument.IsStructNotInitialized(!oldRootProduct.IsEmpty(), nameof(oldRootProduct));
            Guard.ThrowIf.Argument.IsStructNotInitialized(oldConstructions.IsValid, nameof(oldConstructions));
            Guard.ThrowIf.Argument.IsStructNotInitialized(insertionOwners.IsValid, nameof(insertionOwners));

            // Traversal order of OldConstructions is kept as given; consumers that pair entries by
            // position depend on that order staying unchanged.
            OldRootProduct = oldRootProduct;
            OldConstructions = oldConstructions;
            InsertionOwners = insertionOwners;
        }
        /// <summary>
        /// Gets old construction entries.
        /// </summary>
        public ConstantList<OldConstruction> OldConstructions { get;}

        /// <summary>
        /// Gets potential owners of inserted image source properties.
        /// </summary>
        public ConstantList<InsertionOwner> InsertionOwners { get;}
        /// <summary>
        /// Gets the old root product ID.
        /// </summary>
        internal ProductId OldRootProduct { get;}

        /// <summary>
        /// A calculated field read from the old formula graph.
        /// </summary>
        public readonly struct FormulaRead
        {
            /// <summary>
            /// Creates a formula read.
            /// </summary>
            /// <param name="readerField">Field owned by the old construction.</param>
            /// <param name="readProperty">Property to read.</param>
            /// <param name="kind">Normalization requested by the formula.</param>
            internal FormulaRead(InstanceFieldId readerField, PropertyField readProperty, ReadPropertyKind kind)
            {
                // No guards in this constructor; validity of the contained PropertyField is
                // enforced when that field is constructed.
                ReaderField = readerField;
                ReadProperty = readProperty;
                Kind = kind;
            }
            /// <summary>
            /// Gets the reader field.
            /// </summary>
            public InstanceFieldId ReaderField { get;}
            /// <summary>
            /// Gets the read property.
            /// </summary>
            public PropertyField ReadProperty { get;}
            /// <summary>
            /// Gets the read normalization.
            /// </summary>
            public ReadPropertyKind Kind { get;}
        }

        /// <summary>
        /// One mapped property that can receive an inserted image name.
        /// </summary>
        public readonly struct InsertionOwner
        {
            /// <summary>
            /// Creates an insertion owner.
            /// </summary>
            /// <param name="product">Product with candidate properties.</param>
            /// <param name="isMapped">Whether <paramref name="product"/> is itself a mapped construction.</param>
            internal InsertionOwner(IReadOnlyProduct product, bool isMapped)
            {
                // A struct constructor cannot stop default(InsertionOwner), so Product can still
                // be null on a default value even with this guard.
                Guard.ThrowIf.Argument.IsNull(product);
                Product = product;
                IsMapped = isMapped;
            }
            /// <summary>
            /// Gets the candidate owner product.
            /// </summary>
            public IReadOnlyProduct Product { get;}
            /// <summary>
            /// Gets whether the product itself is mapped to the new tree.
            /// </summary>
            public bool IsMapped { get;}
        }
        /// <summary>
        /// Describes which part of the old construction is consumed by the new tree.
        /// </summary>
        public enum ReadPropertyKind
        {
            /// <summary>
            /// Name value.
            /// </summary>
            Name,
            /// <summary>
            /// Number value.
            /// </summary>
            Number,
            /// <summary>
            /// Placement value.
            /// </summary>
            Placement,
            /// <summary>
            /// Elevation-mark value.
            /// </summary>
            ElevationMark,
            /// <summary>
            /// Other literal property value.
            /// </summary>
            Other,
        }
        /// <summary>
        /// Describes how a construction field is referenced outside the construction tree.
        /// </summary>
        public enum ViewReferenceKind
        {
            /// <summary>
            /// Current construction reference.
            /// </summary>
            CurrentConstruction,
            /// <summary>
            /// Hidden-construction set reference.
            /// </summary>
            HiddenConstructions,
        }

        /// <summary>
        /// One old construction entry.
        /// </summary>
        public sealed class OldConstruction
        {
            /// <summary>
            /// Null when the owning instance was not also mapped; the contract for this case is
            /// exposed through TryGetInstanceInOwnerProduct.
            /// </summary>
            private readonly IReadOnlyProductInstance? _instanceInOwnerProduct;
            /// <summary>
            /// Creates an old construction entry.
            /// </summary>
            /// <param name="construction">Construction product instance.</param>
            /// <param name="instanceInOwnerProduct">Old product instance that owns <paramref name="construction"/> when it was also mapped.</param>
            /// <param name="kind">Construction relationship kind.</param>
            /// <param name="path">Old-tree construction path.</param>
            /// <param name="placementInProduct">Placement inside the product that contains the construction.</param>
            /// <param name="boundObjectCount">Direct bound object count.</param>
            /// <param name="mappedInstances">Concrete instances that can represent this construction in a new tree.</param>
            /// <param name="viewReferences">Views and sheets referencing the construction.</param>
            /// <param name="overrides">Literal expression fields inside the construction.</param>
            /// <param name="formulaReads">Formula-backed fields that can reach an old construction.</param>
            /// <param name="anyPairReferenceCount">Count of known constructionToBoth pair references.</param>
            /// <param name="sameProductPairReferenceCount">Count of constructionToBoth references between identical products.</param>
            internal OldConstruction(
                IReadOnlyProductInstance construction,
                IReadOnlyProductInstance? instanceInOwnerProduct,
                ConstructionKind kind,
                ConstructionPath path,
                TransformationMatrix placementInProduct,
                int boundObjectCount,
                ConstantList<IReadOnlyProductInstance> mappedInstances,
                ConstantList<ViewReference> viewReferences,
                ConstantList<ValueOverride> overrides,
                ConstantList<FormulaRead> formulaReads,
                int anyPairReferenceCount,
                int sameProductPairReferenceCount)
            {
                // Construction, path and placement are required; instanceInOwnerProduct is the
                // only reference allowed to be null.
                Guard.ThrowIf.Argument.IsNull(construction);
                Guard.ThrowIf.Argument.IsNull(path);
                Guard.ThrowIf.Argument.IsNull(placementInProduct);
                // The four lists may be empty but not default; an empty list means, for example,
                // no view references or no overrides for this construction.
                Guard.ThrowIf.Argument.IsStructNotInitialized(mappedInstances.IsValid, nameof(mappedInstances));
                Guard.ThrowIf.Argument.IsStructNotInitialized(viewReferences.IsValid, nameof(viewReferences));
                Guard.ThrowIf.Argument.IsStructNotInitialized(overrides.IsValid, nameof(overrides));
                Guard.ThrowIf.Argument.IsStructNotInitialized(formulaReads.IsValid, nameof(formulaReads));

                Construction = construction;
                _instanceInOwnerProduct = instanceInOwnerProduct;
                Kind = kind;
                Path = path;
                PlacementInProduct = placementInProduct;
                // Counts are stored without range checks, so a negative value passed in would be
                // kept as is.
                BoundObjectCount = boundObjectCount;
                MappedInstances = mappedInstances;
                ViewReferences = viewReferences;
                Overrides = overrides;
                FormulaReads = formulaReads;
                // Both pair counts are stored independently; the code does not enforce that the
                // same-product count stays at or below the any-pair count.
                AnyPairReferenceCount = anyPairReferenceCount;
                SameProductPairReferenceCount = sameProductPairReferenceCount;
            }
            /// <summary>
            /// Gets the construction instance.
            /// </summary>
            public IReadOnlyProductInstance Construction { get;}
            /// <summary>
            /// Gets the construction relationship kind.
            /// </summary>
            public ConstructionKind Kind { get;}
            /// <summary>
            /// Gets the construction path in the old tree.
            /// </summary>
            public ConstructionPath Path { get;}
            /// <summary>
            /// Gets the placement inside the product that contains the construction.
            /// </summary>
            public TransformationMatrix PlacementInProduct { get;}
            /// <summary>
            /// Gets the direct bound object count.
            /// </summary>
            public int BoundObjectCount { get;}
            /// <summary>
            /// Gets concrete instances that can represent this construction in a new tree.
            /// </summary>
            public ConstantList<IReadOnlyProductInstance> MappedInstances { get;}
            /// <summary>
            /// Gets references from views and sheets.
            /// </summary>
            public ConstantList<ViewReference> ViewReferences { get;}
            /// <summary>
            /// Gets analytically literal properties inside this construction.
            /// </summary>
            public ConstantList<ValueOverride> Overrides { get;}
            /// <summary>
            /// Gets formula-backed fields that can reach this construction.
            /// </summary>
            public ConstantList<FormulaRead> FormulaReads { get;}
            /// <summary>
            /// Gets the count of known constructionToBoth pair references.
            /// </summary>
            public int AnyPairReferenceCount { get;}
            /// <summary>
            /// Gets the count of constructionToBoth references to identical products.
            /// </summary>
            public int SameProductPairReferenceCount { get;}

            /// <summary>
            /// Tries to get the old product instance that contains this construction.
            /// </summary>
            /// <param name="instanceInOwnerProduct">Receives the mapped owner instance.</param>
            /// <returns><see langword="true"/> when the owner instance is available; otherwise, <see langword="false"/>.</returns>
            public bool TryGetInstanceInOwnerProduct([NotNullWhen(true)] out IReadOnlyProductInstance? instanceInOwnerProduct)
            {
                // Returns false with a null out value when there is no mapped owner, which
                // satisfies NotNullWhen(true).
                instanceInOwnerProduct = _instanceInOwnerProduct;
                return instanceInOwnerProduct != null;
            }
        }
        /// <summary>
        /// A single field reached by the old graph.
        /// </summary>
        public readonly struct PropertyField
        {
            /// <summary>
            /// Creates a property-field description.
            /// </summary>
            /// <param name="fieldId">Old field ID.</param>
            /// <param name="key">Property descriptor key for row fields; otherwise an empty ID.</param>
            /// <param name="facadeId">Family facade that owns the property.</param>
            /// <param name="description">Property descriptor used by the new product.</param>
            internal PropertyField(
                InstanceFieldId fieldId,
                InstanceFieldId key,
                FamilyFacadeId facadeId,
                IPropertyDescription description)
            {
                // FieldId and Key are not checked; per the parameter docs, Key holds an empty ID
                // for anything other than a row field.
                Guard.ThrowIf.Argument.IsNull(facadeId);
                Guard.ThrowIf.Argument.IsNull(description);

                FieldId = fieldId;
                Key = key;
                FacadeId = facadeId;
                Description = description;
            }
            /// <summary>
            /// Gets the old field ID.
            /// </summary>
            public InstanceFieldId FieldId { get;}
            /// <summary>
            /// Gets the property-set row key, or an empty ID for a single property.
            /// </summary>
            public InstanceFieldId Key { get;}
            /// <summary>
            /// Gets the property facade ID.
            /// </summary>
            public FamilyFacadeId FacadeId { get;}
            /// <summary>
            /// Gets the property descriptor.
            /// </summary>
            public IPropertyDescription Description { get;}
        }

        /// <summary>
        /// A non-formula property value on an old construction.
        /// </summary>
        public readonly struct ValueOverride
        {
            /// <summary>
            /// Creates a value override.
            /// </summary>
            /// <param name="property">Property header description.</param>
            /// <param name="value">Literal value.</param>
            /// <param name="valueGroup">Source field value group.</param>
            internal ValueOverride(PropertyField property, IEvaluableValue value, int valueGroup)
            {
                // Only the value is null-checked; property is a struct and valueGroup is stored
                // without range checks.
                Guard.ThrowIf.Argument.IsNull(value);
                Property = property;
                Value = value;
                ValueGroup = valueGroup;
            }
            /// <summary>
            /// Gets the full property description.
            /// </summary>
            public PropertyField Property { get;}
            /// <summary>
            /// Gets the evaluable value.
            /// </summary>
            public IEvaluableValue Value { get;}
            /// <summary>
            /// Gets the source field value group.
            /// </summary>
            public int ValueGroup { get;}
        }
        /// <summary>
        /// A reference to a view or sheet.
        /// </summary>
        public readonly struct ViewReference
        {
            /// <summary>
            /// Creates a view reference.
            /// </summary>
            /// <param name="viewId">Referenced view ID.</param>
            /// <param name="kind">Reference kind.</param>
            /// <param name="isFormula">Whether the value reaches the view through formulas.</param>
            internal ViewReference(ViewId viewId, ViewReferenceKind kind, bool isFormula)
            {
                // Plain value copy; IsFormula separates references reached through formulas from
                // direct ones.
                ViewId = viewId;
                Kind = kind;
                IsFormula = isFormula;
            }
            /// <summary>
            /// Gets the view ID.
            /// </summary>
            public ViewId ViewId { get;}
            /// <summary>
            /// Gets the reference kind.
            /// </summary>
            public ViewReferenceKind Kind { get;}
            /// <summary>
            /// Gets whether this reference is reached through formulas.
            /// </summary>
            public bool IsFormula { get;}
        }
    }
}
