// Stand-in for Ookii.Dialogs.Wpf's VistaFolderBrowserDialog: the members the plug-in calls, handed on to
// WPF's Microsoft.Win32.OpenFolderDialog.
using System.Windows;
using Microsoft.Win32;

namespace Ookii.Dialogs.Wpf
{
    /// <summary>
    /// Диалог выбора папки.
    /// </summary>
    public sealed class VistaFolderBrowserDialog
    {
        /// <summary>
        /// Можно ли создать новую папку из диалога (WPF's dialog always offers it).
        /// </summary>
        public bool ShowNewFolderButton { get; set; }

        /// <summary>
        /// Выбранная папка; диалог открывается в ней.
        /// </summary>
        public string SelectedPath { get; set; } = string.Empty;

        /// <summary>
        /// Показывает диалог модально над <paramref name="owner" />.
        /// </summary>
        /// <returns> true, если папка выбрана; false или null, если диалог отменен. </returns>
        public bool? ShowDialog(Window owner)
        {
            var dialog = new OpenFolderDialog { InitialDirectory = SelectedPath };
            bool? result = dialog.ShowDialog(owner);
            if (result == true)
            {
                SelectedPath = dialog.FolderName;
            }

            return result;
        }
    }
}
