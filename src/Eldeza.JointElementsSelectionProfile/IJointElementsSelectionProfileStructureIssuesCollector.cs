using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.JointElementsSelectionProfile;

/// <summary>
/// Receives the remarks found while a joint elements selection profile is built from its product.
/// </summary>
public interface IJointElementsSelectionProfileStructureIssuesCollector
{
    void MultipleMatchersForSameTypeWereMerged(SelectionProfileJointElementType elementType, int matchersCount);

    void RuleNumbersWereNotSequential(SelectionProfileJointElementType elementType);
}
