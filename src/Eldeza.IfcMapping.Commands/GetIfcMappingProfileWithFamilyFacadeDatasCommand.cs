using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.IfcMapping.Commands;

/// <summary>
/// Asks for an IFC mapping profile's data together with the data of every family facade; it can fail.
/// </summary>
public sealed class GetIfcMappingProfileWithFamilyFacadeDatasCommand :
    IRepositoryCommand<IFallibleCommandOutput<IfcMappingProfileWithFamilyFacadeDatas>>
{
    public GetIfcMappingProfileWithFamilyFacadeDatasCommand(ProductId ifcMappingProfileId)
    {
        IfcMappingProfileId = ifcMappingProfileId;
    }

    public ProductId IfcMappingProfileId { get; }

    public string Name => Resources.Strings.GetIfcMappingProfileWithFamilyFacadeDatasCommand;
}
