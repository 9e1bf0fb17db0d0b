using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.JointElementsSelectionProfile.Commands;

/// <summary>
/// Asks which joint element products the profile allows, each with the rule of the profile that matched it.
/// Written from Eldeza.JointElementsSelectionProfile.CommandHandlers's handler (it reads <see cref="ProfileId"/>) and Eldeza.CadTraceRouting.Common's profiles view model.
/// </summary>
public sealed class GetJointElementsSelectionProfileMatchingProductsCommand
    : IFallibleRepositoryCommand<ConstantDictionary<ProductId, JointElementsProfileMatch>>
{
    public GetJointElementsSelectionProfileMatchingProductsCommand(ProductId profileId)
    {
        ProfileId = profileId;
    }

    public ProductId ProfileId { get; }

    public string Name => Resources.Strings.GetJointElementsSelectionProfileMatchingProductsCommand;
}
