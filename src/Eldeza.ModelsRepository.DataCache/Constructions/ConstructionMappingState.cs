using System;
using System.Diagnostics.CodeAnalysis;
using Guard;

namespace Eldeza.ModelsRepository.DataCache.Constructions
{
    /// <summary>
    /// Represents the state of the construction mapping.
    ///   - It indicates whether an instance has been automatically mapped to a construction.
    ///   - It stores the information about the mapped construction.
    ///     This information is null if the instance has not been mapped or it has been mapped but the construction is not part of the construction tree (for all known reasons).
    /// </summary>
    public sealed class ConstructionMappingState : IEquatable<ConstructionMappingState>
    {
        /// <summary>
        /// Represents a mapped construction that is not part of the construction tree for any known reason.
        /// </summary>
        public static readonly ConstructionMappingState MappedToConstructionOutsideTree = new(true, null);

        /// <summary>
        /// Represents an instance for which the construction mapping was tried, without success.
        /// </summary>
        public static readonly ConstructionMappingState NotMapped = new(false, null);

        /// <summary>
        /// The construction to which the instance is mapped, or null if the instance is not mapped.
        /// </summary>
        private readonly MappedConstructionData? _construction;

        /// <summary>
        /// Private so that unmapped states only come from the two shared instances and mapped
        /// states from MappedTo.
        /// </summary>
        private ConstructionMappingState(bool isMapped, MappedConstructionData? construction)
        {
            IsMapped = isMapped;
            _construction = construction;
        }

        /// <summary>
        /// Indicated whether an instance is mapped.
        /// </summary>
        public bool IsMapped { get; }

        /// <summary>
        /// Creates a new instance of type <see cref="ConstructionMappingState"/> that represents a construction mapping.
        /// </summary>
        /// <param name="construction">The mapped construction.</param>
        public static ConstructionMappingState MappedTo(MappedConstructionData construction)
        {
            // A mapped state with a null construction would be indistinguishable from
            // MappedToConstructionOutsideTree, so null is rejected here.
            Guard.ThrowIf.Argument.IsNull(construction);

            return new ConstructionMappingState(true, construction);
        }

        /// <summary>
        /// Returns the mapped construction, if the instance has a valid construction mapping.
        /// </summary>
        /// <param name="construction">The mapped construction, if any; otherwise, null.</param>
        /// <returns>True if the instance has a valid construction mapping; otherwise, false.</returns>
        public bool TryGetConstruction([MaybeNullWhen(false)] out MappedConstructionData construction)
        {
            // Returns false both for NotMapped and for MappedToConstructionOutsideTree; callers
            // who need to tell them apart must check IsMapped.
            construction = _construction;
            return construction is not null;
        }

        /// <summary>
        /// Determines whether the specified <see cref="ConstructionMappingState"/> is equal to the current <see cref="ConstructionMappingState"/>.
        /// </summary>
        /// <param name="other">The <see cref="ConstructionMappingState"/> to compare with the current <see cref="ConstructionMappingState"/>.</param>
        /// <returns>true if the specified <see cref="ConstructionMappingState"/> is equal to the current <see cref="ConstructionMappingState"/>; otherwise, false.</returns>
        public bool Equals(ConstructionMappingState? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Two states are equal only when the mapped flag and the construction agree, so
            // MappedToConstructionOutsideTree never equals NotMapped even though both hold no
            // construction.
            return IsMapped == other.IsMapped && Equals(_construction, other._construction);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current <see cref="ConstructionMappingState"/>.
        /// </summary>
        /// <param name="obj">The object to compare with the current <see cref="ConstructionMappingState"/>.</param>
        /// <returns>true if the specified object is equal to the current <see cref="ConstructionMappingState"/>; otherwise, false.</returns>
        public override bool Equals(object? obj)
            => Equals(obj as ConstructionMappingState);

        /// <summary>
        /// Serves as the default hash function.
        /// </summary>
        /// <returns>A hash code for the current <see cref="ConstructionMappingState"/>.</returns>
        public override int GetHashCode()
            => HashCode.Combine(IsMapped, _construction);
    }
}
