using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System;

namespace Eldeza.ModelsRepository.PredefinedFamilies
{
    /// <summary>
    /// Represents a type safe clone of <see cref="ReadOnlyProductInstanceFamily"/> structure.
    /// Epropr <br />
    /// Epropr: PredefinedFamily<TFacade>.AsInstance() -> ProductPredefinedFamily<TFacade>.AsPresence() -> ProductInstancePredefinedFamily.AsProductInstanceTransient() -> ProductInstancePredefinedFamily.AsProductInstance() -> Presence or Templance<TFacade>  <br />
    /// </summary>
    /// <typeparam name="TFacade"> type of facade </typeparam>
    // В отличии от ReadOnlyProductInstanceFamily данный класс не реализует интерфейс IReadOnlyProductInstanceFamily<TFacade>, так как мы не
    // можем ручаться, что свойства этого объекта идентичны свойствам экземпляра, на котором создается этот объект.
    public readonly struct ReadOnlyProductInstancePredefinedFamily<TFacade>: IReadOnlyPredefinedFamily<TFacade>, IEquatable<ReadOnlyProductInstancePredefinedFamily<TFacade>>
        where TFacade : class, IPredefinedFamilyFacade
    {
        /// <summary>Оборачивает экземпляр <see cref="IReadOnlyPredefinedFamily"/>.</summary>
        /// <param name="predefinedFamily">Обертываемый экземпляр.</param>
        public ReadOnlyProductInstancePredefinedFamily(IReadOnlyPredefinedFamily predefinedFamily)
        {
            // A null family is rejected here. A default instance bypasses this constructor, holds
            // null, and throws NullReferenceException from its members.
            Guard.ThrowIf.Argument.IsNull(predefinedFamily, nameof(predefinedFamily));
            // The value is already read-only, so the conversion to ReadOnlyProductInstanceFamily
            // passes it on without another AsReadOnly call.
            _value = predefinedFamily;
        }
        /// <summary>
        /// Equality and hash code delegate to this object. Views over one family therefore compare
        /// equal only when they share the same TFacade.
        /// </summary>
        private readonly IReadOnlyPredefinedFamily _value;
        /// <inheritdoc cref="IReadOnlyFamily.GetProperty{T}(DataProvider.DataValueFieldId)" />
        public IReadOnlyPropertyInstance<T> GetProperty<T>(DataProvider.DataValueFieldId fieldId)
        {
            // A null field id is rejected with an argument error naming fieldId before the wrapped
            // family is reached.
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            // T is passed to the wrapped family unchanged, and its read-only property instance is
            // returned as is.
            return _value.GetProperty<T>(fieldId);
        }
        /// <inheritdoc/>
        public DataProvider.FamilyId Id => _value.Id;
        /// <inheritdoc/>
        public IReadOnlyPredefinedFamily AsRepositoryObject() => _value;
        /// <inheritdoc/>
        public TFacade Facade() => _value.As<TFacade>();
        /// <summary>
        /// Возвращает элемент описания присутствия предварительно заданного экземпляра семейства типизации подключением.
        /// Элемент описывает экземпляр, который должен присутствовать. 
        /// </summary>
        public Presence<TFacade> AsPresence() => new Presence<TFacade>(Id, typeof(TFacade));
        /// <summary>Конвертирует обертываемый экземпляр в <see cref="ReadOnlyProductInstanceFamily"/>.</summary>
        public static implicit operator ReadOnlyProductInstanceFamily(ReadOnlyProductInstancePredefinedFamily<TFacade> predefinedFamily)
            => new ReadOnlyProductInstanceFamily(predefinedFamily._value);


        #region IEquatable<ReadOnlyProductInstancePredefinedFamily<TFacade>>, operators
        /// <inheritdoc/>
        public bool Equals(ReadOnlyProductInstancePredefinedFamily<TFacade> other) => _value.Equals(other._value);
        /// <inheritdoc/>
        public override bool Equals(object? obj) => obj is ReadOnlyProductInstancePredefinedFamily<TFacade> other && Equals(other);
        /// <inheritdoc/>
        public override int GetHashCode() => _value.GetHashCode();
        /// <inheritdoc/>
        public static bool operator ==(ReadOnlyProductInstancePredefinedFamily<TFacade> left, ReadOnlyProductInstancePredefinedFamily<TFacade> right) => left.Equals(right);
        /// <inheritdoc/>
        public static bool operator !=(ReadOnlyProductInstancePredefinedFamily<TFacade> left, ReadOnlyProductInstancePredefinedFamily<TFacade> right) => !(left == right);
        #endregion // IEquatable<ReadOnlyProductInstancePredefinedFamily<TFacade>>, operators
    }
}
