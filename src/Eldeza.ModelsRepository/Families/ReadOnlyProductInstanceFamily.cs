/*
 * Wraps a read-only family for product-instance use, exposing only its id, typed property lookup
 * and the wrapped object. Equality, ==, != and the hash code come from the wrapped family, so
 * wrappers of the same family are equal. A default instance holds null, so Equals or GetHashCode
 * on it throws NullReferenceException.
 */
using System;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Families
{
    public readonly struct ReadOnlyProductInstanceFamily : IEquatable<ReadOnlyProductInstanceFamily>
    {
        private readonly IReadOnlyFamily _value;

        public ReadOnlyProductInstanceFamily(IReadOnlyFamily value)
        {
            ThrowIf.Argument.IsNull(value, nameof(value));

            _value = value;
        }

        public FamilyId Id => _value.Id;

        public IReadOnlyPropertyInstance<T> GetProperty<T>(DataValueFieldId fieldId)
        {
            // A null field id is rejected here before it reaches the family.
            ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            return _value.GetProperty<T>(fieldId);
        }

        public IReadOnlyFamily AsRepositoryObject()
            => _value;

        public bool Equals(ReadOnlyProductInstanceFamily other)
            => _value.Equals(other._value);

        public override bool Equals(object? obj)
            => obj is ReadOnlyProductInstanceFamily p && Equals(p);

        public override int GetHashCode()
            => _value.GetHashCode();

        public static bool operator ==(ReadOnlyProductInstanceFamily left, ReadOnlyProductInstanceFamily right)
            => left.Equals(right);

        public static bool operator !=(ReadOnlyProductInstanceFamily left, ReadOnlyProductInstanceFamily right)
            => !(left == right);
    }
}
