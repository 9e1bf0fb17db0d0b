/*
 * Pairs a format string with the ordered list of condition identifiers it depends on, and gives
 * the pair value equality. Equality compares the string ordinally and the identifiers element by
 * element in order. The hash is computed once in the constructor from the same two parts.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ExpressionEditor.Visualization
{
    /// <summary>
    /// Выражение условия выбора по свойствам с идентификаторами условий в нём
    /// </summary>
    public sealed class PropertyFilterExpressionWithDependencies<TId> : IEquatable<PropertyFilterExpressionWithDependencies<TId>>
    {
        /// <summary>
        /// Cached because both parts are set once in the constructor and their properties have no
        /// setters.
        /// </summary>
        private readonly int _hash;

        /// <summary>
        /// Конструктор
        /// </summary>
        public PropertyFilterExpressionWithDependencies(string formatString, ConstantList<TId> conditionIdentifiers)
        {
            // Refuses a conditionIdentifiers value whose IsValid is false, such as one never
            // initialized, before it is stored or hashed.
            Guard.ThrowIf.Argument.IsStructNotInitialized(conditionIdentifiers.IsValid);
            Guard.ThrowIf.Argument.IsNull(formatString);

            FormatString = formatString;
            ConditionIdentifiers = conditionIdentifiers;
            _hash = GetHashCode(formatString, conditionIdentifiers);
        }

        /// <summary>
        /// Строка формата с условиями выбора по свойствам
        /// </summary>
        public string FormatString { get; }

        /// <summary>
        /// Идентификаторы условий
        /// </summary>
        public ConstantList<TId> ConditionIdentifiers { get; }

        /// <summary>
        /// Сравнение с другим объектом
        /// </summary>
        public bool Equals(PropertyFilterExpressionWithDependencies<TId>? other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Order matters: identifiers [a, b] and [b, a] with the same string are not equal.
            return FormatString.Equals(other.FormatString, StringComparison.Ordinal) && ConditionIdentifiers.SequenceEqual(other.ConditionIdentifiers);
        }

        /// <summary>
        /// Сравнение с другим объектом
        /// </summary>
        public override bool Equals(object? obj)
        {
            // Null or any other type gives false through the pattern match; a matching type falls
            // through to the typed Equals.
            return ReferenceEquals(this, obj)
                   || (obj is PropertyFilterExpressionWithDependencies<TId> otherTuple && Equals(otherTuple));
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return _hash;
        }

        private static int GetHashCode(string expression, ConstantList<TId> conditionsIdentifiers)
        {
            // Combines the string's hash with a hash of the identifier list taken from
            // ConstantListUtils.
            return HashCode.Combine(expression, ConstantListUtils.GetHashCode(conditionsIdentifiers));
        }
    }
}
