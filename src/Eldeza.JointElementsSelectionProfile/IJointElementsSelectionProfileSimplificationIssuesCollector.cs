using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.JointElementsSelectionProfile;

/// <summary>
/// Receives the remarks found while a joint elements selection profile is simplified for the editor.
/// </summary>
public interface IJointElementsSelectionProfileSimplificationIssuesCollector
{
    void MatcherForUnknownElementTypeWasHidden();

    void MultipleProductFiltersWereMergedForDisplay(SelectionProfileJointElementType elementType, int ruleNumber, int productFiltersCount);

    void ConflictingSizeFiltersWereReducedToStrictest(SelectionProfileJointElementType elementType, int ruleNumber);

    void SeriesMatchingConditionWasMissing(SelectionProfileJointElementType elementType, int ruleNumber);

    void UnsupportedMasterProductMatchingConditionsWereHidden(SelectionProfileJointElementType elementType, int ruleNumber);
}
