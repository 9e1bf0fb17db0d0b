/*
 * Typed read-only wrapper over an IReadOnlyPredefinedFamily. It exposes the family's id, its
 * facade resolved as TFacade, and typed property lookups. IsValid reports whether a family is
 * held, which is false only for a default value. Equality and hash code come from the wrapped
 * object. The implicit conversion hands that same object to ReadOnlyProductFamily.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ModelsRepository.PredefinedFamilies
{
    public readonly struct ReadOnlyProductPredefinedFamily<TFacade> :
        IEquatable<ReadOnlyProductPredefinedFamily<TFacade>>,
        IReadOnlyPredefinedFamily<TFacade>
        where TFacade : class, IPredefinedFamilyFacade
    {
        private readonly IReadOnlyPredefinedFamily _value;


        public ReadOnlyProductPredefinedFamily(IReadOnlyPredefinedFamily predefinedFamily)
        {
            Guard.ThrowIf.Argument.IsNull(predefinedFamily, nameof(predefinedFamily));
            _value = predefinedFamily;
        }


        #region IReadOnlyPredefinedFamily implementation

        public FamilyId Id => _value.Id;

        /// <summary>
        /// The constructor rejects null, so only
        /// default(ReadOnlyProductPredefinedFamily&lt;TFacade&gt;) reports false here.
        /// </summary>
        public bool IsValid => _value != null;

        public IReadOnlyPredefinedFamily AsRepositoryObject()
        {
            return _value;
        }

        public TFacade Facade()
        {
            return _value.As<TFacade>();
        }

        public IReadOnlyPropertyInstance<T> GetProperty<T>(DataValueFieldId fieldId)
        {
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            return _value.GetProperty<T>(fieldId);
        }

        #endregion


        /// <summary>
        /// The wrapped object is passed on as is, with no further AsReadOnly call.
        /// </summary>
        public static implicit operator ReadOnlyProductFamily(ReadOnlyProductPredefinedFamily<TFacade> predefinedFamily)
        {
            return new ReadOnlyProductFamily(predefinedFamily._value);
        }


        #region "cast" method

        /// <summary>
        /// Only reports whether the family can be cast to TNewFacade. The cast result is discarded,
        /// so a caller that needs the facade must resolve it separately.
        /// </summary>
        public bool TryCast<TNewFacade>()
            where TNewFacade : class
        {
            return _value.TryCast(out TNewFacade _);
        }

        #endregion

        #region Equality

        public bool Equals(ReadOnlyProductPredefinedFamily<TFacade> other)
        {
            return _value.Equals(other._value);
        }

        public override bool Equals([NotNullWhen(true)] object? obj)
        {
            return obj is ReadOnlyProductPredefinedFamily<TFacade> other && Equals(other);
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }


        public static bool operator ==(ReadOnlyProductPredefinedFamily<TFacade> left, ReadOnlyProductPredefinedFamily<TFacade> right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(ReadOnlyProductPredefinedFamily<TFacade> left, ReadOnlyProductPredefinedFamily<TFacade> right)
        {
            return !(left == right);
        }

        #endregion
    }
}
