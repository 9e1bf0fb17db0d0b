/*
 * Immutable request to remove one property, identified by its data value field id, from the custom
 * option of a family description instance.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Events.Families;

public sealed class RemovePropertyFromCustomOptionCommand : IRepositoryCommand<EmptyOutput>
{
    public RemovePropertyFromCustomOptionCommand(InstanceId familyDescriptionId,
                                                 DataValueFieldId propertyId)
    {
        // Only the property id is guarded; the family description id is stored as given.
        ThrowIf.Argument.IsNull(propertyId);
            
        FamilyDescriptionId = familyDescriptionId;
        PropertyId = propertyId;
    }

    public string Name
    {
        get { return Strings.RemovePropertyFromCustomOptionCommand; }
    }
    
    public InstanceId FamilyDescriptionId { get; }
    
    public DataValueFieldId PropertyId { get; }
}
