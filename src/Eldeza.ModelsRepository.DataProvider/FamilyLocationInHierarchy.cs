/*
 * Describes a family location together with a numeric level, compared by value. Self is a shared
 * instance at FamilyLocation.Self with level 0. Equality and the hash use both Location and Level,
 * so the same location at levels 0 and 1 counts as two different values.
 */
using System;

namespace Eldeza.ModelsRepository.DataProvider
{
    public sealed class FamilyLocationInHierarchy : IEquatable<FamilyLocationInHierarchy>
    {
        public static FamilyLocationInHierarchy Self { get; } = new(FamilyLocation.Self, 0);

        public FamilyLocationInHierarchy(FamilyLocation location, uint level)
        {
            Location = location;
            Level = level;
        }

        public FamilyLocation Location { get; }

        public uint Level { get; }

        public bool Equals(FamilyLocationInHierarchy? other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return Location == other.Location && Level == other.Level;
        }

        public override bool Equals(object? obj)
        {
            return ReferenceEquals(this, obj) || obj is FamilyLocationInHierarchy other && Equals(other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine((int)Location, Level);
        }
    }
}
