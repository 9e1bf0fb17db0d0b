/*
 * Wraps a read-only predefined family object in a struct bound to the facade type TFacade, so
 * Facade() hands back the facade already typed as TFacade. Id and AsRepositoryObject pass straight
 * through to the wrapped object. Equals, GetHashCode, == and != all defer to the wrapped instance,
 * so two wrappers compare equal exactly when their wrapped objects do under that object's own
 * Equals.
 */
using Eldeza.ModelsRepository.Families;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.PredefinedFamilies
{
    /// <summary>
    /// Represents a type safe clone of <see cref="ReadOnlyPredefinedFamily"/> structure.<br/>
    /// Epropr: IReadOnlyPredefinedFamily<TFacade>: IEquatable<IReadOnlyPredefinedFamily<TFacade>>
    /// </summary>
    /// <typeparam name="TFacade"> type of facade </typeparam>
    public readonly struct ReadOnlyPredefinedFamily<TFacade> : IReadOnlyPredefinedFamily<TFacade>, IEquatable<ReadOnlyPredefinedFamily<TFacade>>
        where TFacade : class, IPredefinedFamilyFacade
    {
        /// <summary>Оборачивает экземпляр <see cref="IReadOnlyPredefinedFamily"/>.</summary>
        /// <param name="value">Обертываемый экземпляр.</param>
        public ReadOnlyPredefinedFamily(IReadOnlyPredefinedFamily value)
        {
            // Only values built through this constructor are sure to hold a non-null wrapped
            // object; a default value of the struct never runs this check.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _value = value;
        }
        /// <summary>
        /// The one field every member reads; as a readonly field of a readonly struct it keeps
        /// pointing at the same object after construction.
        /// </summary>
        private readonly IReadOnlyPredefinedFamily _value;
        /// <inheritdoc/>
        public DataProvider.FamilyId Id => _value.Id;
        /// <inheritdoc/>
        public IReadOnlyPredefinedFamily AsRepositoryObject() => _value;
        /// <inheritdoc/>
        public TFacade Facade() => _value.As<TFacade>();


        #region IEquatable<ReadOnlyPredefinedFamily<TFacade>>, IEquatable<IPredefinedFamily_T>, operators
        /// <inheritdoc/>
        public bool Equals(ReadOnlyPredefinedFamily<TFacade> other) => _value.Equals(other._value);
        /// <inheritdoc/>
        public override bool Equals(object? obj) => obj is ReadOnlyPredefinedFamily<TFacade> other && Equals(other);
        /// <inheritdoc/>
        public override int GetHashCode() => _value.GetHashCode();
        /// <inheritdoc/>
        public static bool operator ==(ReadOnlyPredefinedFamily<TFacade> left, ReadOnlyPredefinedFamily<TFacade> right) => left.Equals(right);
        /// <inheritdoc/>
        public static bool operator !=(ReadOnlyPredefinedFamily<TFacade> left, ReadOnlyPredefinedFamily<TFacade> right) => !(left == right);
        #endregion // IEquatable<ReadOnlyPredefinedFamily<TFacade>>, operators
    }
}
