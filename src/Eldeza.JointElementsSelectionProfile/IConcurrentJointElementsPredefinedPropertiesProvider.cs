using Eldeza.JointElementsSelectionProfile.Data;

namespace Eldeza.JointElementsSelectionProfile;

/// <summary>
/// The fields the profiles' rules test: the series a joint element shares with its master product, and the width and
/// height bounds of its connections.
/// </summary>
public interface IConcurrentJointElementsPredefinedPropertiesProvider
{
    JointElementMasterProductMatchingConditionSignature SeriesMatchingConditionSignature { get; }

    JointElementConnectionSizeBound MinWidth { get; }

    JointElementConnectionSizeBound MaxWidth { get; }

    JointElementConnectionSizeBound MinHeight { get; }

    JointElementConnectionSizeBound MaxHeight { get; }
}
