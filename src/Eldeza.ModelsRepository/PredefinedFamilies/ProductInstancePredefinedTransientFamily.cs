using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.PredefinedFamilies
{
    /// <summary>
    /// Represents a type safe clone of <see cref="ProductInstanceTransientFamily"/> structure.
    /// Epropr: PredefinedFamily<TFacade>.AsInstance() -> ProductPredefinedFamily<TFacade>.AsPresence() -> ProductInstancePredefinedFamily.AsProductInstanceTransient() -> ProductInstancePredefinedFamily.AsProductInstance() -> Presence or Templance<TFacade> <br />
    /// Epropr: PredefinedFamily<TFacade>.AsInstance().AsPresenceTransient() -> ProductInstancePredefinedTransientFamily.AsPresence()
    /// </summary>
    /// <typeparam name="TFacade"> type of facade </typeparam>
    // В отличии от ProductInstanceTransientFamily данный класс не реализует интерфейс ITransientFamily<TFacade>, так как мы не
    // можем ручаться, что свойства этого объекта идентичны свойствам экземпляра, на котором создается этот объект.
    public readonly struct ProductInstancePredefinedTransientFamily<TFacade> : IPredefinedTransientFamily<TFacade>, IEquatable<ProductInstancePredefinedTransientFamily<TFacade>>
        where TFacade : class, IPredefinedFamilyFacade
    {
        /// <inheritdoc/>
        public ProductInstancePredefinedTransientFamily(IPredefinedFamily value)
        {
            // A null value is rejected here. A default instance bypasses this constructor, holds
            // null, and throws NullReferenceException from every member.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            // FacadeId is read from the stored family description, not derived from TFacade. Views
            // with different facades over one family therefore report the same FacadeId.
            _value = value;
        }
        /// <summary>
        /// Equality and hash code delegate to this object. AsEditable and TransientEditableFacade
        /// call different methods on it, so the choice between them decides the edit mode.
        /// </summary>
        private readonly IPredefinedFamily _value;
        /// <inheritdoc/>
        public DataProvider.FamilyId Id => _value.Id;
        /// <inheritdoc/>
        public DataProvider.FamilyFacadeId FacadeId => _value.FamilyDescription.FacadeId;
        /// <inheritdoc/>
        public IPredefinedFamily AsRepositoryObject() => _value;
        /// <inheritdoc/>
        public IFamilyFacadePropertiesSetter<TFacade> AsEditable() => _value.AsEditable<TFacade>();
        /// <inheritdoc/>
        public ObjectsProperties.IPropertyInstance GetProperty(DataProvider.DataValueFieldId fieldId)
        {
            // A null field id is rejected with an argument error naming fieldId before the wrapped
            // family is reached.
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            // Both this method and GetProperties return the wrapped family's own property
            // instances, without facade typing.
            return _value.GetProperty(fieldId);
        }
        /// <inheritdoc/>
        public TFacade Facade() => _value.As<TFacade>();
        /// <inheritdoc/>
        public Presence<TFacade> AsPresence() => new Presence<TFacade>(Id, typeof(TFacade));
        /// <inheritdoc/>
        public IFamilyFacadePropertiesSetter<TFacade> TransientEditableFacade() => _value.AsTransientEditable<TFacade>();
        /// <inheritdoc/>
        public IEnumerable<ObjectsProperties.IPropertyInstance> GetProperties() => _value.GetProperties();


        #region IEquatable<ProductInstancePredefinedTransientFamily<TFacade>>, IEquatable<IPredefinedFamily_T>, IEquatable<IPredefinedTransientFamily<TFacade>>, operators
        /// <inheritdoc/>
        public bool Equals(ProductInstancePredefinedTransientFamily<TFacade> other) => _value.Equals(other._value);
        /// <inheritdoc/>
        public override bool Equals(object? obj) => obj is ProductInstancePredefinedTransientFamily<TFacade> other && Equals(other);
        /// <inheritdoc/>
        public override int GetHashCode() => _value.GetHashCode();
        /// <inheritdoc/>
        public static bool operator ==(ProductInstancePredefinedTransientFamily<TFacade> left, ProductInstancePredefinedTransientFamily<TFacade> right) => left.Equals(right);
        /// <inheritdoc/>
        public static bool operator !=(ProductInstancePredefinedTransientFamily<TFacade> left, ProductInstancePredefinedTransientFamily<TFacade> right) => !(left == right);
        #endregion // IEquatable<ProductInstancePredefinedTransientFamily<TFacade>>, IEquatable<IPredefinedFamily_T>, IEquatable<IPredefinedTransientFamily<TFacade>>, operators
    }
}
