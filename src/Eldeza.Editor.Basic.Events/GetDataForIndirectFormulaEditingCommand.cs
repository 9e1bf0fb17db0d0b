/*
 * A fallible repository command that names one edited instance field and asks for the data needed
 * to edit its indirect formula.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events;

public sealed class GetDataForIndirectFormulaEditingCommand : IFallibleRepositoryCommand<DataForIndirectFormulaEditingWithSingleDependencyInstance>
{
    /// <summary>
    /// The field id is stored without validation.
    /// </summary>
    public GetDataForIndirectFormulaEditingCommand(InstanceFieldId editedInstanceFieldId)
    {
        EditedInstanceFieldId = editedInstanceFieldId;
    }

    public InstanceFieldId EditedInstanceFieldId
    {
        get;
    }

    public string Name
    {
        get
        {
            return Strings.GetDataForIndirectFormulaCommand;
        }
    }
}
