/*
 * Immutable request to add graphic symbols to a view from a symbol path, also carrying a list of
 * hidden product instances. Its result is a list of FamilyId values.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class AddGraphicSymbolsCommand : IRepositoryCommand<ConstantList<FamilyId>>
    {
        public AddGraphicSymbolsCommand(ViewId viewId, ConstantList<ProductInstanceId> hiddenObjects, GraphicSymbolPath path)
        {
            // A default ConstantList throws here, while an empty but initialized list is accepted.
            // The path must be non-null.
            Guard.ThrowIf.Argument.IsStructNotInitialized(hiddenObjects.IsValid, nameof(hiddenObjects));
            Guard.ThrowIf.Argument.IsNull(path, nameof(path));

            ViewId = viewId;
            Path = path;
            HiddenObjects = hiddenObjects;
        }

        public string Name => Strings.AddGraphicSymbol;

        public ViewId ViewId
        {
            get;
        }

        public ConstantList<ProductInstanceId> HiddenObjects
        {
            get; 
        }

        public GraphicSymbolPath Path
        {
            get;
        }
    }
}
