// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the context menu a plug-in attaches to a custom entity class.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.EditorContextMenu
{
    /// <summary>
    /// Gives the host the context menu for the selected objects and runs the chosen item.
    /// </summary>
    public interface IEditorUIContextMenu
    {
        IContextMenu GetContextMenu(CadEnvironment environment, ObjectId[] objIds);

        IContextMenu GetContextMenu(CadEnvironment environment, ObjectId[] objIds, FullSubentityPath[][] fullSubentPaths);

        void OnCommand(CadEnvironment environment, uint cmdIndex);
    }
}
