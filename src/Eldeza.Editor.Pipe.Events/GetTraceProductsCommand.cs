/*
 * Parameterless repository command whose output is a ConstantList of trace product descriptions;
 * it carries only its name.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Pipe.Events;

public sealed class GetTraceProductsCommand : IRepositoryCommand<ConstantList<TraceProductDescription>>
{
    public string Name => Resources.Strings.GetTraceProductsCommand;
}
