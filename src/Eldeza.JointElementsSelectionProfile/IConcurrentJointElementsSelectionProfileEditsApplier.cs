using Eldeza.JointElementsSelectionProfile.Data;

namespace Eldeza.JointElementsSelectionProfile;

/// <summary>
/// Turns the profile editor's edited simplified profile into a full profile.
/// </summary>
public interface IConcurrentJointElementsSelectionProfileEditsApplier
{
    /// <summary>
    /// The full profile of the edits, keeping the ids of the original profile's stored conditions and filters.
    /// </summary>
    JointElementsSelectionProfileData Apply(JointElementsSelectionProfileSimplifiedForEditor editedSimplifiedProfile, JointElementsSelectionProfileData normalizedOriginalProfile);
}
