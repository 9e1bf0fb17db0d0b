using System;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataCache.Constructions
{
    /// <summary>
    /// Represents a construction mapped for an instance.
    /// </summary>
    public sealed class MappedConstructionData : IEquatable<MappedConstructionData>
    {
        /// <summary>
        /// Path and placement are required; the identifier and product are value types and need no
        /// check.
        /// </summary>
        public MappedConstructionData(
            ProductInstanceId id,
            ModelId product,
            ConstructionPath path,
            TransformationMatrix placement)
        {
            Guard.ThrowIf.Argument.IsNull(path);
            Guard.ThrowIf.Argument.IsNull(placement);

            Id = id;
            Product = product;
            Path = path;
            Placement = placement;
        }

        /// <summary>
        /// The identifier of the mapped construction.
        /// </summary>
        public ProductInstanceId Id { get; }

        /// <summary>
        /// The product of the mapped construction.
        /// </summary>
        public ModelId Product { get; }

        /// <summary>
        /// The path to the mapped construction.
        /// </summary>
        public ConstructionPath Path { get; }

        /// <summary>
        /// The local placement of the mapped construction.
        /// </summary>
        public TransformationMatrix Placement { get; }

        public bool Equals(MappedConstructionData? other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Value equality over all four members; the hash code below combines the same members.
            return Id == other.Id
                   && Product == other.Product
                   && Path.Equals(other.Path)
                   && Placement.Equals(other.Placement);
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as MappedConstructionData);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Id, Product, Path, Placement);
        }
    }
}
