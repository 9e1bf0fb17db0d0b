using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.JointElementsSelectionProfile.Commands;

/// <summary>
/// Writes the profile the editor gives back to the profile product its <see cref="JointElementsSelectionProfileSimplifiedForEditor.ProfileId"/> names.
/// </summary>
public sealed class UpdateJointElementsSelectionProfileCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public UpdateJointElementsSelectionProfileCommand(JointElementsSelectionProfileSimplifiedForEditor profile)
    {
        Guard.ThrowIf.Argument.IsNull(profile);
        Profile = profile;
    }

    /// <summary>
    /// The edited profile.
    /// </summary>
    public JointElementsSelectionProfileSimplifiedForEditor Profile { get; }

    public string Name => Resources.Strings.UpdateJointElementsSelectionProfileCommand;
}
