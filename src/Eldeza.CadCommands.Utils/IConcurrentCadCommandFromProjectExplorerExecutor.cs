using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.CadCommands.Utils
{
    /// <summary>
    /// Sends CAD commands chosen in the project tree to the drawing they act on.
    /// </summary>
    public interface IConcurrentCadCommandFromProjectExplorerExecutor
    {
        /// <summary>
        /// Activates, opens or creates the view's drawing and sends the command to it.
        /// </summary>
        void SendCommandToViewDocument(ViewItem viewItem, string command);

        /// <summary>
        /// Pushes the parameters and sends the command to the active drawing; with none open, the
        /// user is warned.
        /// </summary>
        void SendCommandToCurrentActiveDocumentWithParameters(IMenuCommandParameters parameters, string command);

        /// <summary>
        /// Sends the command to the active drawing; with none open, the given message is shown.
        /// </summary>
        void SendCommandToCurrentActiveDocument(string command, string noActiveDocumentMessage);
    }
}
