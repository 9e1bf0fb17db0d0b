using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.JointElementsSelectionProfile.Commands;

/// <summary>
/// Asks for the project's joint elements selection profiles and the names of their joint element types.
/// </summary>
public sealed class GetJointElementsSelectionProfilesCommand : IFallibleRepositoryCommand<JointElementsSelectionProfilesData>
{
    public string Name => Resources.Strings.GetJointElementsSelectionProfilesCommand;
}
