/*
 * A field and operator pair with record value equality, matched by IsSameSignature.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.JointElementsSelectionProfile.Data
{
    [Immutable]
    public sealed record JointElementMasterProductMatchingConditionSignature(FamilyFieldId FamilyFieldId, ComparisonOperator Operator);
}
