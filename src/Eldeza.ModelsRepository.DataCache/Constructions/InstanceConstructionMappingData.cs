using System;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataCache.Constructions
{
    /// <summary>
    /// Represents the construction mapping of an instance.
    ///
    /// If the mapping holds no construction, this instance is not part of the construction tree. Such case may occur for:
    ///   - Ad-hoc instances;
    ///   - Instances of a different product than the base product, based on a family whose level is not mapped to a
    ///     construction level among the product's roots (if there is more than one product root),
    ///   - Instances out of bounds of all building instances and local instances.
    /// </summary>
    public sealed class InstanceConstructionMappingData : IEquatable<InstanceConstructionMappingData>
    {
        /// <summary>
        /// Name, placement and mapping are required; an unmapped instance is expressed through the
        /// mapping state, never through a null mapping.
        /// </summary>
        public InstanceConstructionMappingData(
            string name,
            ProductId product,
            TransformationMatrix placement,
            ConstructionMappingState mapping)
        {
            Guard.ThrowIf.Argument.IsNull(name);
            Guard.ThrowIf.Argument.IsNull(placement);
            Guard.ThrowIf.Argument.IsNull(mapping);

            Name = name;
            Product = product;
            Placement = placement;
            Mapping = mapping;
        }

        /// <summary>
        /// The name of the instance.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The product of the instance.
        /// </summary>
        public ProductId Product { get; }

        /// <summary>
        /// The local placement of the instance.
        /// </summary>
        public TransformationMatrix Placement { get; }

        /// <summary>
        /// The construction mapping state of the instance.
        /// </summary>
        public ConstructionMappingState Mapping { get; }

        public bool Equals(InstanceConstructionMappingData? other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Value equality over all four members, so a cache entry whose recomputed data equals
            // the old data can be recognised as unchanged.
            return Name == other.Name
                   && Product == other.Product
                   && Placement.Equals(other.Placement)
                   && Mapping.Equals(other.Mapping);
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as InstanceConstructionMappingData);
        }

        public override int GetHashCode()
        {
            // Must combine the same members that Equals compares to keep equal objects hashing
            // alike.
            return HashCode.Combine(Name, Product, Placement, Mapping);
        }
    }

    /// <summary>
    /// Pairs a mapping with the identifier of its cache entry; only code in this assembly can
    /// create one.
    /// </summary>
    public readonly struct InstanceMappingWithId
    {
        internal InstanceMappingWithId(InstanceId instanceId, InstanceConstructionMappingData mapping)
        {
            Guard.ThrowIf.Argument.IsNull(mapping);

            InstanceId = instanceId;
            Mapping = mapping;
        }

        public InstanceId InstanceId { get; }

        public InstanceConstructionMappingData Mapping { get; }

        public void Deconstruct(out InstanceId instanceId, out InstanceConstructionMappingData mapping)
        {
            instanceId = InstanceId;
            mapping = Mapping;
        }
    }
}
