using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.IfcMapping.Commands;

/// <summary>
/// Asks for an IFC mapping profile's product to be written from the given profile data.
/// </summary>
public sealed class UpdateIfcMappingProfileCommand : IRepositoryCommand<EmptyOutput>
{
    public UpdateIfcMappingProfileCommand(ProductId ifcMappingProfileId, IfcMappingData ifcMappingProfile)
    {
        Guard.ThrowIf.Argument.IsNull(ifcMappingProfile);
        IfcMappingProfileId = ifcMappingProfileId;
        IfcMappingProfile = ifcMappingProfile;
    }

    public ProductId IfcMappingProfileId { get; }

    public IfcMappingData IfcMappingProfile { get; }

    public string Name => Resources.Strings.UpdateIfcMappingProfileCommand;
}
