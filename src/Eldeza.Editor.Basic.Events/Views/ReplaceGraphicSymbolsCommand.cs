/*
 * Immutable request to swap a list of existing graphic symbols, identified by FamilyId, for the
 * symbol at a new path, with an empty result.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class ReplaceGraphicSymbolsCommand : IRepositoryCommand<EmptyOutput>
    {
        public ReplaceGraphicSymbolsCommand(ConstantList<FamilyId> graphicSymbolsToReplace, GraphicSymbolPath newGraphicSymbolPath)
        {
            // Both the list's initialization and the path are checked, but an empty initialized
            // list is still accepted.
            Guard.ThrowIf.Argument.IsStructNotInitialized(graphicSymbolsToReplace.IsValid, nameof(graphicSymbolsToReplace));
            Guard.ThrowIf.Argument.IsNull(newGraphicSymbolPath, nameof(newGraphicSymbolPath));

            GraphicSymbolsToReplace = graphicSymbolsToReplace;
            NewGraphicSymbolPath = newGraphicSymbolPath;
        }

        public string Name => Strings.ReplaceGraphicSymbol;

        public ConstantList<FamilyId> GraphicSymbolsToReplace
        {
            get;
        }

        public GraphicSymbolPath NewGraphicSymbolPath
        {
            get;
        }
    }
}
