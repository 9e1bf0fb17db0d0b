/*
 * Typed read-only wrapper over a predefined family. It offers the family's id, its facade resolved
 * as TFacade, the underlying object, and an implicit conversion to ReadOnlyViewFamily that passes
 * that same object on. Equality and hash code are delegated to the wrapped family. Unlike
 * ReadOnlyProductPredefinedFamily it has no IsValid or property access, and a default value holds
 * no family.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.ModelsRepository.PredefinedFamilies
{
    public readonly struct ReadOnlyViewPredefinedFamily<TFacade> :
        IEquatable<ReadOnlyViewPredefinedFamily<TFacade>>,
        IReadOnlyPredefinedFamily<TFacade>
        where TFacade : class, IPredefinedFamilyFacade
    {
        private readonly IReadOnlyPredefinedFamily _value;


        public ReadOnlyViewPredefinedFamily(IReadOnlyPredefinedFamily value)
        {
            // Null is rejected here, so only a default value can lack a family.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _value = value;
        }


        #region IReadOnlyViewPredefinedFamily implementation

        public FamilyId Id => _value.Id;

        public TFacade Facade()
        {
            return _value.As<TFacade>();
        }

        public IReadOnlyPredefinedFamily AsRepositoryObject()
        {
            return _value;
        }
        #endregion


        public static implicit operator ReadOnlyViewFamily(ReadOnlyViewPredefinedFamily<TFacade> predefinedFamily)
        {
            return new ReadOnlyViewFamily(predefinedFamily._value);
        }


        #region Equality

        public bool Equals(ReadOnlyViewPredefinedFamily<TFacade> other)
        {
            // Two wrappers are equal when their wrapped families are equal by the family's own
            // Equals.
            return _value.Equals(other._value);
        }

        public override bool Equals(object? obj)
        {
            return obj is ReadOnlyViewPredefinedFamily<TFacade> other && Equals(other);
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }


        public static bool operator ==(ReadOnlyViewPredefinedFamily<TFacade> left, ReadOnlyViewPredefinedFamily<TFacade> right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(ReadOnlyViewPredefinedFamily<TFacade> left, ReadOnlyViewPredefinedFamily<TFacade> right)
        {
            return !(left == right);
        }

        #endregion
    }
}
