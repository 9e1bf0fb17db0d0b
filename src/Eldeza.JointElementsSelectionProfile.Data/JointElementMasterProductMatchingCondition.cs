/*
 * Pairs a family field with a comparison operator, plus an optional id. It is built either from
 * parts or from a signature. IsSameSignature compares only the field and operator, so a stored
 * condition can be matched against a signature that has no id.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.JointElementsSelectionProfile.Data
{
    /// <summary>
    /// Record equality also compares Id. Two conditions with the same signature but different ids
    /// are unequal even though IsSameSignature returns true.
    /// </summary>
    [Immutable]
    public sealed record JointElementMasterProductMatchingCondition
    {
        public JointElementMasterProductMatchingCondition(
            JointElementMasterProductMatchingConditionId? id,
            FamilyFieldId familyFieldId,
            ComparisonOperator @operator)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(familyFieldId.IsValid, nameof(familyFieldId));

            Id = id;
            FamilyFieldId = familyFieldId;
            Operator = @operator;
        }

        public JointElementMasterProductMatchingCondition(
            JointElementMasterProductMatchingConditionId? id,
            JointElementMasterProductMatchingConditionSignature signature)
        {
            // Only the null check runs here. The field id is copied from the signature without the
            // validity check the other constructor makes.
            Guard.ThrowIf.Argument.IsNull(signature);

            Id = id;
            FamilyFieldId = signature.FamilyFieldId;
            Operator = signature.Operator;
        }

        public JointElementMasterProductMatchingConditionId? Id { get; }

        public FamilyFieldId FamilyFieldId { get; }

        public ComparisonOperator Operator { get; }

        public bool IsSameSignature(JointElementMasterProductMatchingConditionSignature signature)
        {
            Guard.ThrowIf.Argument.IsNull(signature);

            // Id is ignored here.
            return FamilyFieldId.Equals(signature.FamilyFieldId)
                   && Operator == signature.Operator;
        }
    }
}
