/*
 * Immutable request to resize a list of graphic symbols, identified by FamilyId, using a
 * ResizeToFit flag and a resize mode. It returns an empty output.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class ResizeGraphicSymbolsCommand : IRepositoryCommand<EmptyOutput>
    {
        /// <summary>
        /// The flag and the mode are stored independently; no combination of them is rejected here.
        /// </summary>
        public ResizeGraphicSymbolsCommand(ConstantList<FamilyId> graphicSymbolsToResize, bool resizeToFit, GraphicSymbolResizeMode resizeMode)
        {
            // A default ConstantList throws; an empty but initialized one passes.
            Guard.ThrowIf.Argument.IsStructNotInitialized(graphicSymbolsToResize.IsValid, nameof(graphicSymbolsToResize));

            GraphicSymbolsToResize = graphicSymbolsToResize;
            ResizeToFit = resizeToFit;
            ResizeMode = resizeMode;
        }

        public string Name => Strings.ResizeGraphicSymbol;

        public ConstantList<FamilyId> GraphicSymbolsToResize
        {
            get;
        }

        public bool ResizeToFit
        {
            get;
        }

        public GraphicSymbolResizeMode ResizeMode
        {
            get;
        }
    }
}
