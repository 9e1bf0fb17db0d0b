// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's context menu factory.
namespace Prisarix.CadInterop.EditorContextMenu
{
    /// <summary>
    /// Builds context menus. No member of it is called on the plug-in's start path, so the stand-in holds none.
    /// </summary>
    public sealed class ContextMenuFactory;
}
