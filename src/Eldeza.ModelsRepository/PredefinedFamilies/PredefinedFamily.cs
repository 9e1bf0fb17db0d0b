using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.Products;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.PredefinedFamilies
{
    /// <summary>
    /// Represents a type safe clone of <see cref="PredefinedFamily"/> structure. <br />
    /// Epropr face	PredefinedFamily<TFacade>: IPredefinedFamily<TFacade>, IEquatable<PredefinedFamily<TFacade>>
    /// </summary>
    /// <typeparam name="TFacade"> type of facade </typeparam>
    // Класс предоставляет минимально необходимое покрытие для поддержки обобщенной типизации фасадов.
    public readonly struct PredefinedFamily<TFacade> : IPredefinedFamily<TFacade>, IEquatable<PredefinedFamily<TFacade>>
        where TFacade : class, IPredefinedFamilyFacade
    {
        /// <summary>Оборачивает экземпляр <see cref="IPredefinedFamily"/>.</summary>
        /// <param name="value">Обертываемый экземпляр.</param>
        public PredefinedFamily(IPredefinedFamily value)
        {
            // A null value is rejected here. However, default(PredefinedFamily<TFacade>) bypasses
            // this constructor and leaves _value null, so its members throw
            // NullReferenceException.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _value = value;
        }
        /// <summary>
        /// Equality and the hash code delegate to this object, so two views are equal exactly when
        /// the wrapped families are equal. Views with different TFacade never match through
        /// Equals(object).
        /// </summary>
        private readonly IPredefinedFamily _value;
        /// <inheritdoc/>
        public DataProvider.FamilyId Id => _value.Id;
        /// <inheritdoc/>
        public IPredefinedFamily AsRepositoryObject() => _value;
        /// <inheritdoc/>
        public bool TryGetFamilyOwner(out OneOfFamilyOwners familyOwner) => _value.TryGetFamilyOwner(out familyOwner);
        /// <inheritdoc/>
        public TFacade Facade() => _value.As<TFacade>();

        /// <summary>
        /// The presence records typeof(TFacade), the facade of this view, not a type read from the
        /// wrapped family. The same family viewed with another facade yields a presence with
        /// another type.
        /// </summary>
        public Presence<TFacade> AsPresence() => new Presence<TFacade>(Id, typeof(TFacade));


        /// <inheritdoc/>
        public IFamilyFacadePropertiesSetter<TFacade> EditableFacade() => _value.AsEditable<TFacade>();
        /// <inheritdoc/>
        public ReadOnlyPredefinedFamily<TFacade> AsReadOnly() => new ReadOnlyPredefinedFamily<TFacade>(_value.AsReadOnly());
        /// <summary>Implicitly converts the value of the specified <see cref="PredefinedFamily{TFacade}"/> to the corresponding 
        /// <see cref="ReadOnlyPredefinedFamily"/> value.</summary>
        /// <param name="predefinedFamily">A <see cref="ReadOnlyPredefinedFamily"/> value.</param>
        public static implicit operator ReadOnlyPredefinedFamily<TFacade>(PredefinedFamily<TFacade> predefinedFamily)
            => predefinedFamily.AsReadOnly();

        #region IEquatable<PredefinedFamily<TFacade>>, operators
        /// <inheritdoc/>
        public bool Equals(PredefinedFamily<TFacade> other) => _value.Equals(other._value);
        /// <inheritdoc/>
        public override bool Equals(object? obj) => obj is PredefinedFamily<TFacade> other && Equals(other);
        /// <inheritdoc/>
        public override int GetHashCode() => _value.GetHashCode();
        /// <inheritdoc/>
        public static bool operator ==(PredefinedFamily<TFacade> left, PredefinedFamily<TFacade> right) => left.Equals(right);
        /// <inheritdoc/>
        public static bool operator !=(PredefinedFamily<TFacade> left, PredefinedFamily<TFacade> right) => !(left == right);
        #endregion // IEquatable<PredefinedFamily<TFacade>>, operators
    }
}
