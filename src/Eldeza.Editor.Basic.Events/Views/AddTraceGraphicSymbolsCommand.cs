/*
 * Immutable request like the graphic-symbols one but without a symbol path. It takes a view and
 * its hidden product instances and returns a list of FamilyId values.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class AddTraceGraphicSymbolsCommand : IRepositoryCommand<ConstantList<FamilyId>>
    {
        /// <summary>
        /// The view id itself is not checked.
        /// </summary>
        public AddTraceGraphicSymbolsCommand(ViewId viewId, ConstantList<ProductInstanceId> hiddenObjects)
        {
            // A default ConstantList throws; an empty but initialized list passes.
            Guard.ThrowIf.Argument.IsStructNotInitialized(hiddenObjects.IsValid, nameof(hiddenObjects));

            ViewId = viewId;
            HiddenObjects = hiddenObjects;
        }

        public string Name => Strings.AddTraceGraphicSymbol;

        public ViewId ViewId
        {
            get;
        }

        public ConstantList<ProductInstanceId> HiddenObjects
        {
            get;
        }
    }
}
