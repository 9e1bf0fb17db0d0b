/*
 * Wraps a read-only family for product use, forwarding id, description, properties and property
 * order to it, and tells whether the family is predefined. Equality and the hash code come from
 * the wrapped family. A default instance holds a null family, so its members throw
 * NullReferenceException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Families
{
    public readonly struct ReadOnlyProductFamily : IEquatable<ReadOnlyProductFamily>
    {
        private readonly IReadOnlyFamily _value;

        public ReadOnlyProductFamily(IReadOnlyFamily family)
        {
            ThrowIf.Argument.IsNull(family, nameof(family));

            _value = family;
        }

        /// <summary>
        /// The check is a type test on the wrapped object. predefinedFamily receives the same
        /// object as IReadOnlyPredefinedFamily, or null with a false result.
        /// </summary>
        public bool IsPredefined([NotNullWhen(true)] out IReadOnlyPredefinedFamily? predefinedFamily)
        {
            predefinedFamily = _value as IReadOnlyPredefinedFamily;
            return predefinedFamily is not null;
        }

        public IEnumerable<IReadOnlyPropertyInstance> GetProperties()
            => _value.GetProperties();

        public IReadOnlyPropertyInstance<T> GetProperty<T>(DataValueFieldId fieldId)
        {
            ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            return _value.GetProperty<T>(fieldId);
        }

        public FamilyId Id => _value.Id;

        /// <summary>
        /// Returns the wrapped family's dictionary, which maps each field id to a position; this
        /// struct neither sorts nor copies it.
        /// </summary>
        public IReadOnlyDictionary<DataValueFieldId, int> PropertiesOrder => _value.PropertiesOrder;

        public IFamilyDescription FamilyDescription => _value.FamilyDescription;

        public IReadOnlyFamily AsRepositoryObject()
            => _value;

        /// <summary>
        /// Equality follows the wrapped family's Equals, so two wrappers around the same family
        /// compare equal.
        /// </summary>
        public bool Equals(ReadOnlyProductFamily other)
            => _value.Equals(other._value);

        public override bool Equals(object? obj)
            => obj is ReadOnlyProductFamily p && Equals(p);

        public override int GetHashCode()
            => _value.GetHashCode();

        public static bool operator ==(ReadOnlyProductFamily left, ReadOnlyProductFamily right)
            => left.Equals(right);

        public static bool operator !=(ReadOnlyProductFamily left, ReadOnlyProductFamily right)
            => !(left == right);
    }
}
