/*
 * Immutable request to add one new property, given by name and type definition id, to the custom
 * option described by a family description instance; it yields EmptyOutput.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Events.Families;

public sealed class AddPropertyToCustomOptionCommand : IRepositoryCommand<EmptyOutput>
{
    public AddPropertyToCustomOptionCommand(InstanceId familyDescriptionId,
                                            CreateCustomOptionPropertyData newProperty)
    {
        // Only the property data is guarded against null; the family description id is stored as
        // given.
        ThrowIf.Argument.IsNull(newProperty);
            
        FamilyDescriptionId = familyDescriptionId;
        NewProperty = newProperty;
    }

    public string Name
    {
        get { return Strings.AddPropertyToCustomOptionCommand; }
    }
    
    public InstanceId FamilyDescriptionId { get; }
    
    public CreateCustomOptionPropertyData NewProperty { get; }
}
