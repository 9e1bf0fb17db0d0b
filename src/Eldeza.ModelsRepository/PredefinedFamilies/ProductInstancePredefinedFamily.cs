using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.Products;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.PredefinedFamilies
{
    /// <summary>
    /// Represents a type safe clone of <see cref="ProductInstanceFamily"/> structure.
    /// Epropr <br />
    /// Epropr: PredefinedFamily<TFacade>.AsInstance() -> ProductPredefinedFamily<TFacade>.AsPresence() -> ProductInstancePredefinedFamily.AsProductInstanceTransient() -> ProductInstancePredefinedFamily.AsProductInstance() -> Presence or Templance<TFacade>  <br />
    /// </summary>
    /// <typeparam name="TFacade"> type of facade </typeparam>
    // В отличии от ProductInstanceFamily данный класс не реализует интерфейс IFamily<TFacade>, так как мы не
    // можем ручаться, что свойства этого объекта идентичны свойствам экземпляра, на котором создается этот объект.
    public readonly struct ProductInstancePredefinedFamily<TFacade>: IPredefinedFamily<TFacade>, IEquatable<ProductInstancePredefinedFamily<TFacade>>
        where TFacade : class, IPredefinedFamilyFacade
    {
        /// <summary>
        /// Оборачивает экземпляр <see cref="IPredefinedFamily"/>.
        /// </summary>
        /// <param name="predefinedFamily">Обертываемый экземпляр.</param>
        public ProductInstancePredefinedFamily(IPredefinedFamily predefinedFamily)
        {
            // A null family is rejected here. A default(ProductInstancePredefinedFamily<TFacade>)
            // bypasses this constructor and holds null, so its members throw
            // NullReferenceException.
            Guard.ThrowIf.Argument.IsNull(predefinedFamily, nameof(predefinedFamily));
            // The reference is stored as given. AsPredefined and the ProductInstanceFamily
            // conversion pass this same reference on, whereas the read-only conversions wrap a new
            // AsReadOnly() result on each conversion.
            _value = predefinedFamily;
        }
        /// <summary>
        /// Equality and hash code come from the wrapped family, so views over one family compare
        /// equal only when they share the same TFacade. AsPredefined performs no check that the
        /// family suits TNewFacade; that only surfaces when Facade() is called.
        /// </summary>
        private readonly IPredefinedFamily _value;
        /// <inheritdoc/>
        public DataProvider.FamilyId Id => _value.Id;
        /// <inheritdoc/>
        public IPredefinedFamily AsRepositoryObject() => _value;
        /// <inheritdoc/>
        public TFacade Facade() => _value.As<TFacade>();
        /// <summary>
        /// Возвращает элемент описания присутствия предварительно заданного экземпляра семейства типизации подключением.
        /// Элемент описывает экземпляр, который должен присутствовать. 
        /// </summary>
        public Presence<TFacade> AsPresence() => new Presence<TFacade>(Id, typeof(TFacade));
        /// <summary>
        /// Конвертирует обертываемый экземпляр таким образом, что производит семейство типизации подключением типа <typeparamref name="TNewFacade"/>.
        /// </summary>
        /// <typeparam name="TNewFacade">Тип фасада, который должен быть у нового экземпляра семейства типизации подключением.</typeparam>
        /// <returns>Экземпляр с новым фасадом.</returns>
        public ProductInstancePredefinedFamily<TNewFacade> AsPredefined<TNewFacade>()
            where TNewFacade : class, IPredefinedFamilyFacade
                => new ProductInstancePredefinedFamily<TNewFacade>(_value);
        /// <inheritdoc/>
        public IFamilyFacadePropertiesSetter<TFacade> EditableFacade() => _value.AsEditable<TFacade>();

        /// <inheritdoc cref="IFamily.GetProperty(DataProvider.DataValueFieldId)" />
        public ObjectsProperties.IPropertyInstance GetProperty(DataProvider.DataValueFieldId fieldId)
        {
            // A null field id is rejected with an argument error naming fieldId before the wrapped
            // family is reached.
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            // The property instance comes straight from the wrapped family, untyped. This view
            // applies no facade-specific handling to it.
            return _value.GetProperty(fieldId);
        }
        /// <summary>Конвертирует обертываемый экземпляр в <see cref="ProductInstanceFamily"/>.</summary>
        public static implicit operator ProductInstanceFamily(ProductInstancePredefinedFamily<TFacade> predefinedFamily)
            => new ProductInstanceFamily(predefinedFamily._value);
        /// <summary>Конвертирует обертываемый экземпляр в <see cref="ReadOnlyProductInstanceFamily"/>.</summary>
        public static implicit operator ReadOnlyProductInstanceFamily(ProductInstancePredefinedFamily<TFacade> predefinedFamily)
            => new ReadOnlyProductInstanceFamily(predefinedFamily._value.AsReadOnly());
        /// <summary>Конвертирует обертываемый экземпляр в <see cref="ReadOnlyProductInstancePredefinedFamily"/>.</summary>
        public static implicit operator ReadOnlyProductInstancePredefinedFamily<TFacade>(ProductInstancePredefinedFamily<TFacade> predefinedFamily)
            => predefinedFamily.AsReadOnly();
        /// <inheritdoc/>
        public ReadOnlyProductInstancePredefinedFamily<TFacade> AsReadOnly() 
            => new ReadOnlyProductInstancePredefinedFamily<TFacade>(_value.AsReadOnly());


        #region IEquatable<ProductInstancePredefinedTransientFamily<TFacade>>, IEquatable<IPredefinedFamily<TFacade>>, operators
        /// <inheritdoc/>
        public bool Equals(ProductInstancePredefinedFamily<TFacade> other) => _value.Equals(other._value);
        /// <inheritdoc/>
        public override bool Equals(object? obj) => obj is ProductInstancePredefinedFamily<TFacade> other && Equals(other);
        /// <inheritdoc/>
        public override int GetHashCode() => _value.GetHashCode();
        /// <inheritdoc/>
        public static bool operator ==(ProductInstancePredefinedFamily<TFacade> left, ProductInstancePredefinedFamily<TFacade> right) => left.Equals(right);
        /// <inheritdoc/>
        public static bool operator !=(ProductInstancePredefinedFamily<TFacade> left, ProductInstancePredefinedFamily<TFacade> right) => !(left == right);
        #endregion // IEquatable<ProductInstancePredefinedTransientFamily<TFacade>>, operators
    }
}
