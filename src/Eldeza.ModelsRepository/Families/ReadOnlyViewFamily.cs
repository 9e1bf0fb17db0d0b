/*
 * Wraps a read-only family for view use, exposing its id, description and the wrapped object, with
 * equality and hash code taken from the wrapped family.
 */
using System;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Families
{
    public readonly struct ReadOnlyViewFamily : IEquatable<ReadOnlyViewFamily>
    {
        private readonly IReadOnlyFamily _value;

        public ReadOnlyViewFamily(IReadOnlyFamily value)
        {
            ThrowIf.Argument.IsNull(value, nameof(value));

            _value = value;
        }

        public FamilyId Id => _value.Id;

        public IFamilyDescription FamilyDescription => _value.FamilyDescription;

        /// <summary>
        /// Returns the wrapped family itself, giving access to members this wrapper does not
        /// expose.
        /// </summary>
        public IReadOnlyFamily AsRepositoryObject()
            => _value;

        /// <summary>
        /// Calling this on a default instance throws NullReferenceException.
        /// </summary>
        public bool Equals(ReadOnlyViewFamily other)
            => _value.Equals(other._value);

        public override bool Equals(object? obj)
            => obj is ReadOnlyViewFamily p && Equals(p);

        public override int GetHashCode()
            => _value.GetHashCode();

        public static bool operator ==(ReadOnlyViewFamily left, ReadOnlyViewFamily right)
            => left.Equals(right);

        public static bool operator !=(ReadOnlyViewFamily left, ReadOnlyViewFamily right)
            => !(left == right);

    }
}
