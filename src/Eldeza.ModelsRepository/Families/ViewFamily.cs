/*
 * Wraps a writable family for view use, exposing its id and typed property access. It converts
 * implicitly to ReadOnlyViewFamily through the family's read-only form. Equality and the hash code
 * come from the wrapped family.
 */
using System;
using System.Collections.Generic;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Families
{
    public readonly struct ViewFamily : IEquatable<ViewFamily>
    {
        private readonly IFamily _value;

        public ViewFamily(IFamily value)
        {
            ThrowIf.Argument.IsNull(value, nameof(value));

            _value = value;
        }

        public FamilyId Id => _value.Id;

        public IPropertyInstance<T> GetProperty<T>(DataValueFieldId fieldId)
        {
            // A null field id is rejected here before it reaches the family.
            ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            return _value.GetProperty<T>(fieldId);
        }

        /// <summary>
        /// Builds a new read-only wrapper around the family's AsReadOnly result on each call, and
        /// nothing is cached in this struct.
        /// </summary>
        public ReadOnlyViewFamily AsReadOnly()
            => new ReadOnlyViewFamily(_value.AsReadOnly());

        /// <summary>
        /// The implicit conversion lets a ViewFamily be passed wherever a ReadOnlyViewFamily is
        /// expected.
        /// </summary>
        public static implicit operator ReadOnlyViewFamily(ViewFamily predefinedFamily)
            => predefinedFamily.AsReadOnly();

        /// <inheritdoc />
        public bool Equals(ViewFamily other)
            => _value.Equals(other._value);

        /// <inheritdoc />
        public override bool Equals(object? obj)
            => obj is ViewFamily p && Equals(p);

        /// <inheritdoc />
        public override int GetHashCode()
            => _value.GetHashCode();

        public static bool operator ==(ViewFamily left, ViewFamily right)
            => left.Equals(right);

        public static bool operator !=(ViewFamily left, ViewFamily right)
            => !(left == right);

    }
}
