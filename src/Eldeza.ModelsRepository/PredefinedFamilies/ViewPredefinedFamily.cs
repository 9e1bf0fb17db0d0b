/*
 * Typed writable wrapper over an IPredefinedFamily. It forwards id and facade lookups to the
 * family, hands out an editable facade setter, and reads the family's owner as a product view. It
 * converts to ReadOnlyViewPredefinedFamily and ReadOnlyViewFamily through the family's read-only
 * form. It converts to ViewFamily and PredefinedFamily by passing the writable object on. Equality
 * and hash code are those of the wrapped family.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.ModelsRepository.PredefinedFamilies
{
    public readonly struct ViewPredefinedFamily<TFacade> :
        IEquatable<ViewPredefinedFamily<TFacade>>,
        IPredefinedFamily<TFacade>
        where TFacade : class, IPredefinedFamilyFacade
    {
        private readonly IPredefinedFamily _value;


        public ViewPredefinedFamily(IPredefinedFamily value)
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _value = value;
        }


        #region IPredefinedFamily implementation

        public FamilyId Id => _value.Id;

        public IPredefinedFamily AsRepositoryObject()
        {
            return _value;
        }

        public bool TryGetFamilyOwner([MaybeNullWhen(false)]out IProductView familyOwner)
        {
            // When the family has an owner, the owner is read as a product view and returned with
            // true. Otherwise the out value is null and the result is false.
            if (_value.TryGetFamilyOwner(out var owner))
            {
                familyOwner = owner.AsProductView();
                return true;
            }
            familyOwner = null;
            return false;
        }

        /// <summary>
        /// Returns a setter for the facade's properties, obtained through AsEditable, in contrast
        /// with Facade below, which returns the facade itself.
        /// </summary>
        public IFamilyFacadePropertiesSetter<TFacade> EditableFacade()
        {
            return _value.AsEditable<TFacade>();
        }

        public TFacade Facade()
        {
            return _value.As<TFacade>();
        }

        /// <summary>
        /// The presence is built from the id and the facade type only; no other part of the family
        /// is used.
        /// </summary>
        public Presence<TFacade> AsPresence()
        {
            return new Presence<TFacade>(Id, typeof(TFacade));
        }

        public PredefinedFamily<TFacade> AsPredefined()
        {
            return new PredefinedFamily<TFacade>(_value);
        }
        #endregion


        /// <summary>
        /// Same result as calling AsReadOnly directly.
        /// </summary>
        public static implicit operator ReadOnlyViewPredefinedFamily<TFacade>(ViewPredefinedFamily<TFacade> predefinedFamily)
        {
            return predefinedFamily.AsReadOnly();
        }

        /// <summary>
        /// The read-only conversions go through _value.AsReadOnly(), whereas ViewFamily below
        /// receives the writable family itself.
        /// </summary>
        public static implicit operator ReadOnlyViewFamily(ViewPredefinedFamily<TFacade> predefinedFamily)
        {
            return new ReadOnlyViewFamily(predefinedFamily._value.AsReadOnly());
        }

        public static implicit operator ViewFamily(ViewPredefinedFamily<TFacade> predefinedFamily)
        {
            return new ViewFamily(predefinedFamily._value);
        }


        public ReadOnlyViewPredefinedFamily<TFacade> AsReadOnly()
        {
            return new ReadOnlyViewPredefinedFamily<TFacade>(_value.AsReadOnly());
        }


        #region Equality

        public bool Equals(ViewPredefinedFamily<TFacade> other)
        {
            return _value.Equals(other._value);
        }

        public override bool Equals(object? obj)
        {
            return obj is ViewPredefinedFamily<TFacade> other && Equals(other);
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }


        public static bool operator ==(ViewPredefinedFamily<TFacade> left, ViewPredefinedFamily<TFacade> right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(ViewPredefinedFamily<TFacade> left, ViewPredefinedFamily<TFacade> right)
        {
            return !(left == right);
        }

        #endregion
    }
}
