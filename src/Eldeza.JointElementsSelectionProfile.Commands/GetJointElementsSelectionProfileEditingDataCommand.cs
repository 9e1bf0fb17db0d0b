using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.JointElementsSelectionProfile.Commands;

/// <summary>
/// Asks for what the profile editor opens on: the profile simplified for the editor, its joint element types' names,
/// the products each type may take, the profile's unavailable products and its issues.
/// </summary>
public sealed class GetJointElementsSelectionProfileEditingDataCommand : IFallibleRepositoryCommand<JointElementsSelectionProfileEditingData>
{
    public GetJointElementsSelectionProfileEditingDataCommand(ProductId profileId)
    {
        ProfileId = profileId;
    }

    /// <summary>
    /// The profile product to edit.
    /// </summary>
    public ProductId ProfileId { get; }

    public string Name => Resources.Strings.GetJointElementsSelectionProfileEditingDataCommand;
}
