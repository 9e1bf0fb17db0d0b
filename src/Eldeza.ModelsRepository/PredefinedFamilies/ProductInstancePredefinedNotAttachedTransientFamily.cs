using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System;

namespace Eldeza.ModelsRepository.PredefinedFamilies
{
    /// <summary>
    /// Represents a type safe clone of <see cref="ProductInstanceNotAttachedTransientFamily"/> structure.
    /// Epropr: PredefinedFamily<TFacade>.AsInstance() -> ProductPredefinedFamily<TFacade>.AsPresence() -> ProductInstancePredefinedFamily.AsProductInstanceTransient() -> ProductInstancePredefinedFamily.AsProductInstance() -> Presence or Templance<TFacade> <br />
    /// Epropr: PredefinedFamily<TFacade>.AsTransient() -> PredefinedFamily<TFacade> <br />
    /// </summary>
    /// <typeparam name="TFacade"> type of facade </typeparam>
    // В отличии от ProductInstanceNotAttachedTransientFamily данный класс не реализует интерфейс IPredefinedFamily<TFacade>, так как мы не
    // можем ручаться, что свойства этого объекта идентичны свойствам экземпляра, на котором создается этот объект.
    public readonly struct ProductInstancePredefinedNotAttachedTransientFamily<TFacade> : IPredefinedNotAttachedTransientFamily<TFacade>, IEquatable<ProductInstancePredefinedNotAttachedTransientFamily<TFacade>>
        where TFacade : class, IPredefinedFamilyFacade
    {
        /// <summary>Оборачивает экземпляр <see cref="IPredefinedFamily"/>.</summary>
        /// <param name="value">Обертываемый экземпляр.</param>
        public ProductInstancePredefinedNotAttachedTransientFamily(IPredefinedFamily value)
        {
            // A null value is rejected here. A
            // default(ProductInstancePredefinedNotAttachedTransientFamily<TFacade>) bypasses this
            // constructor, holds null, and throws NullReferenceException from its members.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _value = value;
        }
        /// <summary>
        /// Equality and hash code delegate to this object. Two views are therefore equal when their
        /// wrapped families are equal and their TFacade matches.
        /// </summary>
        private readonly IPredefinedFamily _value;
        /// <inheritdoc/>
        public IFamilyFacadePropertiesSetter<TFacade> EditableFacade() => _value.AsTransientEditable<TFacade>();
        /// <inheritdoc/>
        public IPredefinedFamily AsRepositoryObject() => _value;
        /// <summary>
        /// This struct exposes no Id of its own, so the presence reads _value.Id directly. The
        /// presence type is still typeof(TFacade).
        /// </summary>
        public Presence<TFacade> AsPresence() => new Presence<TFacade>(_value.Id, typeof(TFacade));


        #region IEquatable<ProductInstancePredefinedNotAttachedTransientFamily<TFacade>>, IEquatable<IReadOnlyPredefinedFamily_T>, operators
        /// <inheritdoc/>
        public bool Equals(ProductInstancePredefinedNotAttachedTransientFamily<TFacade> other) => _value.Equals(other._value);
        /// <inheritdoc/>
        public override bool Equals(object? obj) => obj is ProductInstancePredefinedNotAttachedTransientFamily<TFacade> other && Equals(other);
        /// <inheritdoc/>
        public override int GetHashCode() => _value.GetHashCode();
        /// <inheritdoc/>
        public static bool operator ==(ProductInstancePredefinedNotAttachedTransientFamily<TFacade> left, ProductInstancePredefinedNotAttachedTransientFamily<TFacade> right) => left.Equals(right);
        /// <inheritdoc/>
        public static bool operator !=(ProductInstancePredefinedNotAttachedTransientFamily<TFacade> left, ProductInstancePredefinedNotAttachedTransientFamily<TFacade> right) => !(left == right);
        #endregion // IEquatable<ProductInstancePredefinedNotAttachedTransientFamily<TFacade>>, IEquatable<IReadOnlyPredefinedFamily_T>, operators
    }
}
