/*
 * Pairs a family field with a condition that property values must meet, plus an optional id.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.JointElementsSelectionProfile.Data
{
    /// <summary>
    /// Record equality compares Id, FamilyFieldId and Condition. The set comparison in
    /// JointElementConnectionFilter relies on this.
    /// </summary>
    [Immutable]
    public sealed record JointElementFamilyPropertyFilter
    {
        public JointElementFamilyPropertyFilter(
            JointElementFamilyPropertyFilterId? id,
            FamilyFieldId familyFieldId,
            JointElementPropertyFilterCondition condition)
        {
            // A default FamilyFieldId is rejected.
            Guard.ThrowIf.Argument.IsStructNotInitialized(familyFieldId.IsValid, nameof(familyFieldId));
            Guard.ThrowIf.Argument.IsNull(condition);

            Id = id;
            FamilyFieldId = familyFieldId;
            Condition = condition;
        }

        public JointElementFamilyPropertyFilterId? Id { get; }

        public FamilyFieldId FamilyFieldId { get; }

        public JointElementPropertyFilterCondition Condition { get; }
    }
}
