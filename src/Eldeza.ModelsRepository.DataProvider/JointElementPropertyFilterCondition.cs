using System;
using Eldeza.CommonValueObjects;

namespace Eldeza.ModelsRepository.DataProvider
{
    /// <summary>
    /// Represents a property filter condition, that may be applied to a collection representing the Joint element.
    /// </summary>
    public sealed record JointElementPropertyFilterCondition
    {
        /// <summary>
        /// Record equality compares these fields, so conditions with equal reference values and
        /// operators are equal.
        /// </summary>
        private readonly JointElementReferenceValue _referenceValue;
        private readonly ComparisonOperator _operator;

        /// <summary>
        /// Creates an instance of <see cref="JointElementPropertyFilterCondition"/>
        /// </summary>
        /// <param name="referenceValue"><see cref ="JointElementReferenceValue"/>that Joint elements properties will be compared against</param>
        /// <param name="operator"><see cref ="TypedObject"/> comparison operator</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name ="referenceValue"/> is null</exception>
        public JointElementPropertyFilterCondition(
            JointElementReferenceValue referenceValue,
            ComparisonOperator @operator)
        {
            // Only referenceValue is checked; any operator value, including undefined enum values,
            // is accepted.
            Guard.ThrowIf.Argument.IsNull(referenceValue);

            _referenceValue = referenceValue;
            // Both values are fixed after construction; there is no with-style copy through a
            // public property.
            _operator = @operator;
        }

        /// <value>Returns <see cref ="JointElementReferenceValue"/>that Joint elements properties will be compared against</value>
        public JointElementReferenceValue ReferenceValue => _referenceValue;

        /// <value>Returns <see cref ="TypedObject"/> comparison operator</value>
        public ComparisonOperator Operator => _operator;
    }
}
