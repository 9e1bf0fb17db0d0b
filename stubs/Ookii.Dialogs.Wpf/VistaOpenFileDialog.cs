// Stand-in for Ookii.Dialogs.Wpf's VistaOpenFileDialog: the members the plug-in calls, handed on to
// WPF's Microsoft.Win32.OpenFileDialog.
using System.Windows;
using Microsoft.Win32;

namespace Ookii.Dialogs.Wpf
{
    /// <summary>
    /// Диалог выбора открываемого файла.
    /// </summary>
    public sealed class VistaOpenFileDialog
    {
        /// <summary>
        /// Можно ли выбрать несколько файлов.
        /// </summary>
        public bool Multiselect { get; set; }

        /// <summary>
        /// Фильтр имен файлов ("Описание|*.ext").
        /// </summary>
        public string Filter { get; set; } = string.Empty;

        /// <summary>
        /// Выбранный файл; пусто, пока файл не выбран.
        /// </summary>
        public string FileName { get; set; } = string.Empty;

        /// <summary>
        /// Выбранные файлы (несколько, если <see cref="Multiselect" />); пусто, пока файл не выбран.
        /// </summary>
        public string[] FileNames { get; private set; } = [];

        /// <summary>
        /// Показывает диалог модально над <paramref name="owner" />.
        /// </summary>
        /// <returns> true, если файл выбран; false или null, если диалог отменен. </returns>
        public bool? ShowDialog(Window owner)
        {
            var dialog = new OpenFileDialog { Multiselect = Multiselect, Filter = Filter, FileName = FileName };
            bool? result = dialog.ShowDialog(owner);
            FileName = dialog.FileName;
            FileNames = dialog.FileNames;
            return result;
        }

        /// <summary>
        /// Показывает диалог модально над активным окном.
        /// </summary>
        public bool? ShowDialog()
        {
            var dialog = new OpenFileDialog { Multiselect = Multiselect, Filter = Filter, FileName = FileName };
            bool? result = dialog.ShowDialog();
            FileName = dialog.FileName;
            FileNames = dialog.FileNames;
            return result;
        }
    }
}
