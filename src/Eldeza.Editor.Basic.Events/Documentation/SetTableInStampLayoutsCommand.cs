/*
 * Holds a map from stamp family id to the TableInStampCutLayout for that stamp, so several stamps'
 * layouts can be set in one command.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Editor.Basic.Events.Documentation;

public sealed class SetTableInStampLayoutsCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public SetTableInStampLayoutsCommand(
        ConstantDictionary<FamilyId, TableInStampCutLayout> layouts)
    {
        // Rejects a dictionary that was never initialized, judged by IsValid; an initialized empty
        // one is accepted.
        Guard.ThrowIf.Argument.IsStructNotInitialized(layouts.IsValid, nameof(layouts));
        Layouts = layouts;
    }

    public string Name => Strings.SetTableInStampLayoutsCommand;
    public ConstantDictionary<FamilyId, TableInStampCutLayout> Layouts { get; }
}
