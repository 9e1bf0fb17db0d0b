// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's editor context menu manager.
namespace Prisarix.CadInterop.EditorContextMenu
{
    /// <summary>
    /// Registers editor context menus. No member of it is called on the plug-in's start path, so the stand-in holds none.
    /// </summary>
    public sealed class EditorUIContextMenuManager;
}
