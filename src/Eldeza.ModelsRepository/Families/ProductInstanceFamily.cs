/*
 * Wraps a writable family for product-instance use and forwards id, description, property access
 * and facade lookup to it. Equality and the hash code come from the wrapped family, so two
 * wrappers of the same family compare equal. An implicit conversion yields the read-only
 * counterpart. A default instance holds a null family, so its members throw
 * NullReferenceException.
 */
using System;
using System.Collections.Generic;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Families
{
    public readonly struct ProductInstanceFamily : IEquatable<ProductInstanceFamily>
    {
        private readonly IFamily _value;

        public ProductInstanceFamily(IFamily value)
        {
            ThrowIf.Argument.IsNull(value, nameof(value));

            _value = value;
        }

        public IFamilyDescription FamilyDescription => _value.FamilyDescription;

        public FamilyId Id => _value.Id;

        public IFamily AsRepositoryObject()
            => _value;

        public IPropertyInstance<T> GetProperty<T>(DataValueFieldId fieldId)
        {
            ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            return _value.GetProperty<T>(fieldId);
        }

        public IPropertyInstance GetProperty(DataValueFieldId fieldId)
        {
            ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            return _value.GetProperty(fieldId);
        }

        public IEnumerable<IPropertyInstance> GetProperties()
            => _value.GetProperties();

        /// <summary>
        /// A custom family is recognized only by the wrapped object implementing ICustomFamily; any
        /// other family gives false.
        /// </summary>
        public bool IsCustomFamily()
            => _value is ICustomFamily;

        public ReadOnlyProductInstanceFamily AsReadOnly()
            => new ReadOnlyProductInstanceFamily(_value.AsReadOnly());

        public TFacade As<TFacade>() where TFacade : class
            => _value.As<TFacade>();

        /// <summary>
        /// Each conversion calls AsReadOnly on the family and builds a new read-only wrapper around
        /// the result.
        /// </summary>
        public static implicit operator ReadOnlyProductInstanceFamily(ProductInstanceFamily predefinedFamily)
            => predefinedFamily.AsReadOnly();

        /// <inheritdoc />
        public bool Equals(ProductInstanceFamily other)
            => _value.Equals(other._value);

        /// <inheritdoc />
        public override bool Equals(object? obj)
            => obj is ProductInstanceFamily p && Equals(p);

        /// <inheritdoc />
        public override int GetHashCode()
            => _value.GetHashCode();

        /// <summary>
        /// Because == calls Equals on the left operand, it throws when the left side is a default
        /// instance.
        /// </summary>
        public static bool operator ==(ProductInstanceFamily left, ProductInstanceFamily right)
            => left.Equals(right);

        public static bool operator !=(ProductInstanceFamily left, ProductInstanceFamily right)
            => !(left == right);

    }
}
