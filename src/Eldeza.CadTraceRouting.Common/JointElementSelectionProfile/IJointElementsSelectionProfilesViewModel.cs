using System.ComponentModel;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadTraceRouting.Common.JointElementSelectionProfile;

/// <summary>
/// The choice of the joint elements selection profile in the routing windows. Written from its callers
/// (Eldeza.CadManualTraceRouting.Commands's and Eldeza.CadAutomaticTraceRouting.Commands's routing view models, their state restorers and Eldeza.CadManualTraceRouting.Commands's command); no file of the first
/// commit holds it.
/// </summary>
public interface IJointElementsSelectionProfilesViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// The project's profiles, after the entry for routing without a profile.
    /// </summary>
    IReadOnlyList<JointElementsSelectionProfileDescription> Profiles { get; }

    JointElementsSelectionProfileDescription SelectedProfile { get; set; }

    /// <summary>
    /// The priority of joint element products under the selected profile.
    /// </summary>
    JointElementProductsByProfileRulePriorityComparer ProductsByPriorityComparer { get; }

    /// <summary>
    /// Selects the profile of that id, or routing without a profile when the project has none of that id.
    /// </summary>
    void SetSelectedProfileOrDefault(ProductId? profileId);
}
