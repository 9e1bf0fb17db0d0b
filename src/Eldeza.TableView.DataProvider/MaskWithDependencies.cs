using System;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.DataProvider
{
    /// <summary>Default type for using as key in mask-related cache dictionaries.</summary>
    public sealed class MaskWithDependencies : IEquatable<MaskWithDependencies>
    {
        /// <summary>Empty instance.</summary>
        public static readonly MaskWithDependencies Empty = new MaskWithDependencies(string.Empty,
            ConstantList<FamilyFieldIdInHierarchy>.Empty, ConstantList<NestedFamilyFieldIdInHierarchy>.Empty,
            ConstantList<InstanceId>.Empty, SummationKind.Text);

        /// <summary>
        /// Computed once in the constructor, which is sound only because every input is get-only;
        /// changing a property to settable would leave the cached hash stale for dictionary keys.
        /// </summary>
        private readonly int _hash;

        /// <summary>Constructor.</summary>
        /// <param name="mask">Not-optimized mask.</param>
        /// <param name="propertyIdentifiers">Identifier collection.</param>
        /// <param name="nestedFamilyPropertyIdentifiers">Nested family identifier collection.</param>
        /// <param name="counterIdentifiers">Counter identifier collection.</param>
        /// <param name="summationKind">
        /// Kind of summation for <paramref name="mask" />.
        /// <see cref="Eldeza.ModelsRepository.BasicData.SummationKind.Text" /> if there is no summation placeholders.
        /// </param>
        public MaskWithDependencies(string mask, ConstantList<FamilyFieldIdInHierarchy> propertyIdentifiers,
            ConstantList<NestedFamilyFieldIdInHierarchy> nestedFamilyPropertyIdentifiers,
            ConstantList<InstanceId> counterIdentifiers, SummationKind summationKind = SummationKind.Text)
        {
            // The struct lists are validated before the mask so a default-initialized list is
            // reported even when the mask is also null.
            Guard.ThrowIf.Argument.IsStructNotInitialized(nestedFamilyPropertyIdentifiers.IsValid,
                nameof(nestedFamilyPropertyIdentifiers));
            Guard.ThrowIf.Argument.IsStructNotInitialized(counterIdentifiers.IsValid, nameof(counterIdentifiers));
            Guard.ThrowIf.Argument.IsStructNotInitialized(propertyIdentifiers.IsValid, nameof(propertyIdentifiers));
            Guard.ThrowIf.Argument.IsNull(mask, nameof(mask));

            Mask = mask;
            PropertyIdentifiers = propertyIdentifiers;
            NestedFamilyPropertyIdentifiers = nestedFamilyPropertyIdentifiers;
            CounterIdentifiers = counterIdentifiers;
            SummationKind = summationKind;

            // Hashing the same five values that Equals compares keeps equal keys in the same
            // bucket; any field added to Equals must also be added here.
            _hash = GetHashCode(mask, propertyIdentifiers, counterIdentifiers,
                nestedFamilyPropertyIdentifiers, summationKind);
        }

        /// <summary>Constructor with default values for mask-dependent properties. For post-summation masks.</summary>
        /// <param name="postSummationMask">Source post-summation mask.</param>
        public MaskWithDependencies(TableViewPostSummationMask postSummationMask)
            : this(postSummationMask.Mask, ConstantList<FamilyFieldIdInHierarchy>.Empty,
                ConstantList<NestedFamilyFieldIdInHierarchy>.Empty, postSummationMask.CounterIds, postSummationMask.SummationKind)
        {
            // This guard runs only after the chained constructor has already read
            // postSummationMask.Mask, so a null argument fails there first rather than here.
            Guard.ThrowIf.Argument.IsNull(postSummationMask, nameof(postSummationMask));
        }

        /// <summary>Constructor with fields specific to column value masks.</summary>
        /// <param name="reflectionMask">Reflection mask.</param>
        public MaskWithDependencies(TableViewReflectionMask reflectionMask)
            : this(reflectionMask.Mask, reflectionMask.PropertyIdentifiers, reflectionMask.NestedPropertyIdentifiers,
                reflectionMask.CounterIdentifiers)
        {
            // As with the post-summation constructor, the chained call dereferences reflectionMask
            // before this guard is reached.
            Guard.ThrowIf.Argument.IsNull(reflectionMask, nameof(reflectionMask));
        }

        /// <summary>Source mask.</summary>
        public string Mask { get; }

        /// <summary>Collection of properties of the column's source family.</summary>
        public ConstantList<FamilyFieldIdInHierarchy> PropertyIdentifiers { get; }

        /// <summary>Collection of nested family's properties for each column's subfamily..</summary>
        public ConstantList<NestedFamilyFieldIdInHierarchy> NestedFamilyPropertyIdentifiers { get; }

        /// <summary>Collection of identifiers of counters in a mask.</summary>
        public ConstantList<InstanceId> CounterIdentifiers { get; }

        /// <summary>Kind of summation in a mask.</summary>
        public SummationKind SummationKind { get; }

        /// <summary>Indicates whether the current mask equals to other mask.</summary>
        public bool Equals(MaskWithDependencies? other)
        {
            if (other == null)
            {
                return false;
            }

            // Speed up for same object instance
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Ordinal comparison makes masks differing only by case or culture distinct keys;
            // lists compare element by element, so order and duplicates matter.
            return
                Mask.Equals(other.Mask, StringComparison.Ordinal) &&
                PropertyIdentifiers.SequenceEqual(other.PropertyIdentifiers) &&
                CounterIdentifiers.SequenceEqual(other.CounterIdentifiers) &&
                NestedFamilyPropertyIdentifiers.SequenceEqual(other.NestedFamilyPropertyIdentifiers) &&
                SummationKind == other.SummationKind;
        }

        /// <inheritdoc />
        public override bool Equals(object? obj)
        {
            // Speed up for same object instance
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is MaskWithDependencies maskWithDependencies && Equals(maskWithDependencies);
        }

        /// <inheritdoc />
        public override int GetHashCode() => _hash;

        private static int GetHashCode(string mask, ConstantList<FamilyFieldIdInHierarchy> propertyIdentifiers,
            ConstantList<InstanceId> counterIdentifiers,
            ConstantList<NestedFamilyFieldIdInHierarchy> nestedPropertyIdentifiers, SummationKind summationKind)
        {
            // List hashes go through ConstantListUtils so that lists with equal contents hash
            // alike, matching the SequenceEqual checks in Equals.
            return HashCode.Combine(mask, ConstantListUtils.GetHashCode(propertyIdentifiers),
                ConstantListUtils.GetHashCode(counterIdentifiers),
                ConstantListUtils.GetHashCode(nestedPropertyIdentifiers), summationKind);
        }
    }
}
