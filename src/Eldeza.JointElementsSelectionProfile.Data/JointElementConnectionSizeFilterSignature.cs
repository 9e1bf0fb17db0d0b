/*
 * Identifies a size filter by connection point tag, field and operator, and can turn itself into a
 * bound.
 */
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.JointElementsSelectionProfile.Data
{
    [Immutable]
    public sealed record JointElementConnectionSizeFilterSignature(
        ConnectionPointTag ConnectionPointTag,
        FamilyFieldId FieldId,
        ComparisonOperator Operator)
    {
        /// <summary>
        /// The tag is dropped, and a new bound is built on each access without the factories' field
        /// check.
        /// </summary>
        public JointElementConnectionSizeBound Bound => new(FieldId, Operator);
    }
}
