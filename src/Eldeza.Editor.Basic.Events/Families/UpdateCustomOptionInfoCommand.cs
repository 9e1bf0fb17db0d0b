/*
 * Immutable request to give the custom option of the family cache instance FamilyCacheId the name
 * NewOptionName, yielding EmptyOutput.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Events.Families;

public sealed class UpdateCustomOptionInfoCommand : IRepositoryCommand<EmptyOutput>
{
    public UpdateCustomOptionInfoCommand(InstanceId familyCacheId, string newNewOptionName)
    {
        // Only the new name is guarded against null; the instance id is stored as given.
        ThrowIf.Argument.IsNull(newNewOptionName);
            
        NewOptionName = newNewOptionName;
        FamilyCacheId = familyCacheId;
    }

    public string Name
    {
        get { return Strings.UpdateCusomOptionInfoCommand; }
    }

    public string NewOptionName { get; }
    
    public InstanceId FamilyCacheId { get; }
}
