/*
 * Models the result of analyzing a root construction replacement as three lists: old
 * constructions, insertion owners and new root candidates. Each OldConstruction records its
 * identity, product, kind, path and placement. It also lists the references that point at it: view
 * references, value overrides, formula reads and two pair-reference counts. The nested classes
 * validate required strings and list structs in their constructors and are immutable afterwards.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.Commands;

public sealed class RootConstructionReplacementAnalysis
{
    /// <summary>
    /// All three lists must report IsValid. Empty lists are accepted.
    /// </summary>
    public RootConstructionReplacementAnalysis(
        ConstantList<OldConstruction> oldConstructions,
        ConstantList<InsertionOwner> insertionOwners,
        ConstantList<NewRootConstructionCandidate> newRootCandidates)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(oldConstructions.IsValid, nameof(oldConstructions));
        Guard.ThrowIf.Argument.IsStructNotInitialized(insertionOwners.IsValid, nameof(insertionOwners));
        Guard.ThrowIf.Argument.IsStructNotInitialized(newRootCandidates.IsValid, nameof(newRootCandidates));

        OldConstructions = oldConstructions;
        InsertionOwners = insertionOwners;
        NewRootCandidates = newRootCandidates;
    }

    public ConstantList<OldConstruction> OldConstructions { get; }

    public ConstantList<InsertionOwner> InsertionOwners { get; }

    public ConstantList<NewRootConstructionCandidate> NewRootCandidates { get; }

    /// <summary>
    /// Gathers everything known about one existing construction: where it sits, what it is bound or
    /// mapped to, and which views, overrides and formulas refer to it.
    /// </summary>
    public sealed class OldConstruction
    {
        public OldConstruction(
            ProductInstanceId id,
            ProductId productId,
            string productName,
            string nameInOwnerProduct,
            ConstructionKind kind,
            ConstructionPath path,
            TransformationMatrix placementInProduct,
            int boundObjectCount,
            ConstantList<string> mappedInstanceNames,
            ConstantList<ViewReference> viewReferences,
            ConstantList<ValueOverride> overrides,
            ConstantList<FormulaRead> formulaReads,
            int anyPairReferenceCount,
            int sameProductPairReferenceCount)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(id.IsValid, nameof(id));
            // The product id is checked with IsEmpty rather than IsValid, so an empty product id
            // throws here.
            Guard.ThrowIf.Argument.IsStructNotInitialized(!productId.IsEmpty(), nameof(productId));
            // The names are checked only for null, so empty strings pass.
            Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));
            Guard.ThrowIf.Argument.IsNull(nameInOwnerProduct, nameof(nameInOwnerProduct));
            Guard.ThrowIf.Argument.IsNull(path, nameof(path));
            Guard.ThrowIf.Argument.IsNull(placementInProduct, nameof(placementInProduct));
            Guard.ThrowIf.Argument.IsStructNotInitialized(mappedInstanceNames.IsValid, nameof(mappedInstanceNames));
            Guard.ThrowIf.Argument.IsStructNotInitialized(viewReferences.IsValid, nameof(viewReferences));
            Guard.ThrowIf.Argument.IsStructNotInitialized(overrides.IsValid, nameof(overrides));
            Guard.ThrowIf.Argument.IsStructNotInitialized(formulaReads.IsValid, nameof(formulaReads));

            Id = id;
            ProductId = productId;
            ProductName = productName;
            NameInOwnerProduct = nameInOwnerProduct;
            Kind = kind;
            Path = path;
            PlacementInProduct = placementInProduct;
            // The counts are stored as given, with no range check.
            BoundObjectCount = boundObjectCount;
            MappedInstanceNames = mappedInstanceNames;
            ViewReferences = viewReferences;
            Overrides = overrides;
            FormulaReads = formulaReads;
            AnyPairReferenceCount = anyPairReferenceCount;
            SameProductPairReferenceCount = sameProductPairReferenceCount;
        }

        public ProductInstanceId Id { get; }

        public ProductId ProductId { get; }

        public string ProductName { get; }

        public string NameInOwnerProduct { get; }

        public ConstructionKind Kind { get; }

        public ConstructionPath Path { get; }

        public TransformationMatrix PlacementInProduct { get; }

        public int BoundObjectCount { get; }

        public ConstantList<string> MappedInstanceNames { get; }

        public ConstantList<ViewReference> ViewReferences { get; }

        public ConstantList<ValueOverride> Overrides { get; }

        public ConstantList<FormulaRead> FormulaReads { get; }

        /// <summary>
        /// The two pair-reference counts are independent integers, and the constructor does not
        /// relate one to the other.
        /// </summary>
        public int AnyPairReferenceCount { get; }

        public int SameProductPairReferenceCount { get; }
    }

    /// <summary>
    /// Pairs an owner's name with a flag showing whether it is mapped. The name must not be null.
    /// </summary>
    public sealed class InsertionOwner
    {
        public InsertionOwner(string name, bool isMapped)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));

            Name = name;
            IsMapped = isMapped;
        }

        public string Name { get; }

        public bool IsMapped { get; }
    }

    public enum ReadPropertyKind
    {
        NameOrNumber,
        Placement,
        ElevationMark,
        Other
    }

    /// <summary>
    /// Describes a formula that reads a property, naming both the reader and the property read.
    /// Only the three strings are checked for null. The two InstanceFieldId values and the optional
    /// value text are stored unchecked.
    /// </summary>
    public sealed class FormulaRead
    {
        private readonly Optional<string> _valueText;

        public FormulaRead(
            string readerName,
            string readerPropertyName,
            InstanceFieldId readField,
            InstanceFieldId readPropertyKey,
            string readPropertyName,
            ReadPropertyKind kind,
            Optional<string> valueText)
        {
            Guard.ThrowIf.Argument.IsNull(readerName, nameof(readerName));
            Guard.ThrowIf.Argument.IsNull(readerPropertyName, nameof(readerPropertyName));
            Guard.ThrowIf.Argument.IsNull(readPropertyName, nameof(readPropertyName));

            ReaderName = readerName;
            ReaderPropertyName = readerPropertyName;
            ReadField = readField;
            ReadPropertyKey = readPropertyKey;
            ReadPropertyName = readPropertyName;
            Kind = kind;
            _valueText = valueText;
        }

        public string ReaderName { get; }

        public string ReaderPropertyName { get; }

        public InstanceFieldId ReadField { get; }

        public InstanceFieldId ReadPropertyKey { get; }

        public string ReadPropertyName { get; }

        public ReadPropertyKind Kind { get; }
    }

    public enum ViewReferenceKind
    {
        CurrentConstruction,
        HiddenConstructions
    }

    /// <summary>
    /// Records that a named view refers to the construction, what kind of reference it is, and
    /// whether the reference comes from a formula.
    /// </summary>
    public sealed class ViewReference
    {
        public ViewReference(
            string viewName,
            ViewReferenceKind kind,
            bool isFormula)
        {
            Guard.ThrowIf.Argument.IsNull(viewName, nameof(viewName));

            ViewName = viewName;
            Kind = kind;
            IsFormula = isFormula;
        }

        public string ViewName { get; }

        public ViewReferenceKind Kind { get; }

        public bool IsFormula { get; }
    }

    /// <summary>
    /// Describes an override of one property. The value group is stored without a range check, and
    /// the value text may be None.
    /// </summary>
    public sealed class ValueOverride
    {
        private readonly Optional<string> _valueText;

        public ValueOverride(
            InstanceFieldId propertyKey,
            string propertyName,
            int valueGroup,
            Optional<string> valueText)
        {
            Guard.ThrowIf.Argument.IsNull(propertyName, nameof(propertyName));

            PropertyKey = propertyKey;
            PropertyName = propertyName;
            ValueGroup = valueGroup;
            _valueText = valueText;
        }

        public InstanceFieldId PropertyKey { get; }

        public string PropertyName { get; }

        public int ValueGroup { get; }
    }
}
