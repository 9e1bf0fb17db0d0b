using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.Products;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.PredefinedFamilies
{
    /// <summary>
    /// Represents a type safe clone of <see cref="ProductFamily"/> structure. <br />
    /// Epropr: PredefinedFamily<TFacade>.AsInstance() -> ProductPredefinedFamily<TFacade>.AsPresence() 
    /// </summary>
    /// <typeparam name="TFacade"> type of facade </typeparam>
    // В отличии от ProductFamily данный класс не реализует интерфейс IProductFamily<TFacade>, так как мы не
    // можем ручаться, что свойства этого объекта идентичны свойствам продукта, на котором создается этот объект.
    public readonly struct ProductPredefinedFamily<TFacade> : IPredefinedFamily<TFacade>, IEquatable<ProductPredefinedFamily<TFacade>>
        where TFacade : class, IPredefinedFamilyFacade
    {
        /// <summary>
        /// Оборачивает экземпляр <see cref="IPredefinedFamily"/>.
        /// </summary>
        /// <param name="predefinedFamily">Обертываемый экземпляр.</param>
        public ProductPredefinedFamily(IPredefinedFamily predefinedFamily)
        {
            // A null family is rejected here. A default(ProductPredefinedFamily<TFacade>) bypasses
            // this constructor, holds null, and throws NullReferenceException from its members.
            Guard.ThrowIf.Argument.IsNull(predefinedFamily, nameof(predefinedFamily));
            // Stored as given. The ProductFamily conversion and AsPredefined hand on this same
            // reference, while ReadOnlyProductFamily and AsReadOnly wrap a fresh AsReadOnly()
            // result.
            _value = predefinedFamily;
        }
        /// <summary>
        /// Equality and hash code delegate to this object. FacadeId and FamilyDescription are also
        /// read from it rather than from TFacade, so they stay the same across facade views.
        /// </summary>
        private readonly IPredefinedFamily _value;
        /// <summary>Конвертирует обертываемый экземпляр в <see cref="ProductFamily"/>.</summary>
        public static implicit operator ProductFamily(ProductPredefinedFamily<TFacade> predefinedFamily)
            => new ProductFamily(predefinedFamily._value);
        /// <summary>Конвертирует обертываемый экземпляр в <see cref="ReadOnlyProductFamily"/>.</summary>
        public static implicit operator ReadOnlyProductFamily(ProductPredefinedFamily<TFacade> predefinedFamily)
            => new ReadOnlyProductFamily(predefinedFamily._value.AsReadOnly());
        /// <summary>Конвертирует обертываемый экземпляр в <see cref="ReadOnlyProductPredefinedFamily"/>.</summary>
        public static implicit operator ReadOnlyProductPredefinedFamily<TFacade>(ProductPredefinedFamily<TFacade> predefinedFamily)
            => predefinedFamily.AsReadOnly();
        /// <inheritdoc/>
        public DataProvider.FamilyId Id => _value.Id;
        /// <inheritdoc/>
        public DataProvider.FamilyFacadeId FacadeId => _value.FamilyDescription.FacadeId;
        /// <inheritdoc/>
        public IPredefinedFamily AsRepositoryObject() => _value;
        /// <inheritdoc/>
        public IFamilyDescription FamilyDescription => _value.FamilyDescription;
        /// <inheritdoc/>
        public bool TryGetFamilyOwner([MaybeNullWhen(false)] out IProduct familyOwner)
        {
            // The owner is looked up on every call, because nothing is cached in this struct.
            if (_value.TryGetFamilyOwner(out var oneOfOwners))
            {
                // The general owner is narrowed to IProduct through AsProduct, since this view is
                // product-bound.
                familyOwner = oneOfOwners.AsProduct();
                return true;
            }
            else
            {
                // familyOwner is set to null because an out parameter must be assigned.
                // MaybeNullWhen(false) marks it as non-null only when true is returned.
                familyOwner = null;
                return false;
            }
        }
        /// <inheritdoc/>
        public IFamilyFacadePropertiesSetter<TFacade> EditableFacade() => _value.AsEditable<TFacade>();
        /// <inheritdoc/>
        public TFacade Facade() => _value.As<TFacade>();
        /// <inheritdoc/>
        public Presence<TFacade> AsPresence() => new Presence<TFacade>(Id, typeof(TFacade));
        /// <inheritdoc/>
        public ReadOnlyProductPredefinedFamily<TFacade> AsReadOnly() 
            => new ReadOnlyProductPredefinedFamily<TFacade>(_value.AsReadOnly());

        /// <inheritdoc cref="IFamily.GetProperty{T}(DataProvider.DataValueFieldId)" />
        public ObjectsProperties.IPropertyInstance<T> GetProperty<T>(DataProvider.DataValueFieldId fieldId)
        {
            // A null field id is rejected with an argument error naming fieldId before the wrapped
            // family is reached.
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            // T is passed through unchanged, so any type mismatch is handled by the wrapped
            // family, not here.
            return _value.GetProperty<T>(fieldId);
        }
        /// <inheritdoc cref="IFamily.GetProperty(DataProvider.DataValueFieldId)" />
        public ObjectsProperties.IPropertyInstance GetProperty(DataProvider.DataValueFieldId fieldId)
        {
            // Same guard as the typed overload, so both overloads reject a null field id the same
            // way.
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            return _value.GetProperty(fieldId);
        }
        /// <inheritdoc cref="IFamily.GetProperties()" />
        public System.Collections.Generic.IEnumerable<ObjectsProperties.IPropertyInstance> GetProperties() => _value.GetProperties();
        /// <summary>
        /// Конвертирует обертываемый экземпляр таким образом, что производит семейство типизации подключением типа <typeparamref name="TNewFacade"/>.
        /// </summary>
        /// <typeparam name="TNewFacade">Тип фасада, который должен быть у нового экземпляра семейства типизации подключением.</typeparam>
        /// <returns>Экземпляр с новым фасадом.</returns>
        public ProductPredefinedFamily<TNewFacade> AsPredefined<TNewFacade>()
            where TNewFacade : class, IPredefinedFamilyFacade
                => new ProductPredefinedFamily<TNewFacade>(_value);

        #region IEquatable<ProductPredefinedFamily<TFacade>>, IEquatable<IPredefinedFamily_T>, operators
        /// <inheritdoc/>
        public bool Equals(ProductPredefinedFamily<TFacade> other) => _value.Equals(other._value);
        /// <inheritdoc/>
        public override bool Equals(object? obj) => obj is ProductPredefinedFamily<TFacade> other && Equals(other);
        /// <inheritdoc/>
        public override int GetHashCode() => _value.GetHashCode();
        /// <inheritdoc/>
        public static bool operator ==(ProductPredefinedFamily<TFacade> left, ProductPredefinedFamily<TFacade> right) => left.Equals(right);
        /// <inheritdoc/>
        public static bool operator !=(ProductPredefinedFamily<TFacade> left, ProductPredefinedFamily<TFacade> right) => !(left == right);
        #endregion // IEquatable<ProductPredefinedFamily<TFacade>>, IEquatable<IPredefinedFamily_T>, operators
    }
}
