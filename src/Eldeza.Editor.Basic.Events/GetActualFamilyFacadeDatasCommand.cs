/*
 * A parameterless repository command that asks for the actual family facade data. The data is
 * returned as a constant dictionary keyed by family facade id.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Editor.Basic.Events;

public sealed class GetActualFamilyFacadeDatasCommand : IRepositoryCommand<ConstantDictionary<FamilyFacadeId, IFamilyFacadeData>>
{
    public string Name
    {
        get
        {
            return Strings.GetActualFamilyFacadeDatasCommand;
        }
    }
}
