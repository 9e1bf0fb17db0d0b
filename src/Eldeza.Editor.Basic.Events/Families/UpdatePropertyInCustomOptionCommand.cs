/*
 * Holds the request to update one property inside a custom option: the property's
 * DataValueFieldId, the InstanceId of the family description, and the new data in an
 * UpdateCustomOptionPropertyData. Unlike most commands here it implements IRepositoryCommand
 * rather than the fallible interface.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Families;

public sealed class UpdatePropertyInCustomOptionCommand : IRepositoryCommand<EmptyOutput>
{
    public UpdatePropertyInCustomOptionCommand(
        DataValueFieldId propertyId,
        InstanceId familyDescriptionId,
        UpdateCustomOptionPropertyData newPropertyData)
    {
        // Null propertyId or newPropertyData throws; familyDescriptionId is stored as given.
        Guard.ThrowIf.Argument.IsNull(propertyId);
        Guard.ThrowIf.Argument.IsNull(newPropertyData);
        FamilyDescriptionId = familyDescriptionId;
        NewPropertyData = newPropertyData;
        PropertyId = propertyId;
    }

    public string Name => Strings.UpdatePropertyInCustomOptionCommand;

    public DataValueFieldId PropertyId { get; }

    public InstanceId FamilyDescriptionId { get; }

    public UpdateCustomOptionPropertyData NewPropertyData { get; }
}
