/*
 * Control that pairs a FilePath dependency property with a text-block-with-button editor. The
 * button opens a file dialog, and an existing file with an allowed extension replaces
 * SelectedPath. The change handler then shows that file's name in the text block. The property
 * binds two-way by default, so the new path flows back to its source. The command parameter is
 * bound to the nearest ancestor Window, which owns the dialog and message boxes.
 */
using System.IO;
using Ookii.Dialogs.Wpf;
using Eldeza.CommonValueObjects.Editors.Resources;
using Eldeza.Core.Wpf;
using Eldeza.DialogExtensions;
using Eldeza.Windows.Input;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.Xceed.Wpf.Toolkit.TextBlockWithButton.Implementation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Eldeza.CommonValueObjects.Editors
{
    internal sealed class FilePathControl : Control
    {
        /// <summary>
        /// Defaults to FilePath.Empty, and bindings are two-way unless a binding states otherwise.
        /// </summary>
        public static readonly DependencyProperty SelectedPathProperty =
            DependencyProperty.Register(nameof(SelectedPath), typeof(FilePath), typeof(FilePathControl),
                new FrameworkPropertyMetadata(FilePath.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnSelectedPathChanged));

        private readonly IModalWindowService _windowService;
        
        public FilePathControl(IModalWindowService windowService)
        {
            Guard.ThrowIf.Argument.IsNull(windowService, nameof(windowService));

            _windowService = windowService;
            
            // The command can always run.
            PropertyGridTextBlockWithButton = new() { ButtonClickCommand = new RelayCommand(_ => true, ButtonClick)  };
            // Resolves only once the text block sits inside a Window; until then the parameter is
            // null and dialogs get no owner.
            PropertyGridTextBlockWithButton.SetBinding(PropertyGridTextBlockWithButtonEditor.ButtonClickCommandParameterProperty,
                new Binding()
                {
                    RelativeSource = new RelativeSource { Mode = RelativeSourceMode.FindAncestor, AncestorType = typeof(Window) },
                    Mode = BindingMode.OneWay
                });
        }

        public PropertyGridTextBlockWithButtonEditor PropertyGridTextBlockWithButton { get; }

        public FilePath SelectedPath
        {
            // Bindings write through SetValue and skip the setter's null guard, so a null can
            // still be stored; the getter then throws instead of returning null.
            get => (FilePath?)GetValue(SelectedPathProperty) ?? throw new NullReferenceException("SelectedPath is null");
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                SetValue(SelectedPathProperty, value);
            }
        }

        private static void OnSelectedPathChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            if (o is FilePathControl filePathControl)
            {
                filePathControl.OnSelectedPathChanged((FilePath?)e.NewValue);
            }
        }

        /// <summary>
        /// Only the file name is shown; a null path shows empty text.
        /// </summary>
        private void OnSelectedPathChanged(FilePath? newValue)
        {
            PropertyGridTextBlockWithButton.Text = newValue is not null ? Path.GetFileName(newValue.FullPath) : string.Empty;
        }

        private void ButtonClick(object? @object)
        {
            Window? window = @object as Window;
            // The filter comes from the current path's mask, and only one file can be chosen.
            VistaOpenFileDialog dialog = new VistaOpenFileDialog() { Filter = SelectedPath.GetMask(), Multiselect = false };

            // A cancelled dialog or a null result leaves the path unchanged.
            if (_windowService.ShowDialogOnOwner(dialog, window).GetValueOrDefault() is false)
            {
                return;
            }

            SelectedFileDescriptor selectedFile = dialog.GetSelectedFileDescriptor();
            // A missing file only raises a warning and leaves the path unchanged.
            if (!selectedFile.FileExists)
            {
                _windowService.ShowMessageBox(CommonFileUtils.Resources.Strings.FileNotExistsOrPathIsTooLong(selectedFile.Path), Strings.Warning, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None, window);
                return;
            }

            // The chosen extension is checked against the current path's allowed extensions. The
            // new FilePath keeps those same extensions, and setting it updates the text and the
            // bound source.
            if (FilePath.IsExtensionValid(Path.GetExtension(selectedFile.Path), SelectedPath.Extensions))
            {
                SelectedPath = new(selectedFile.Path, SelectedPath.Extensions);
            }
            else
            {
                _windowService.ShowMessageBox(Strings.FileHasTheWrongExtension, Strings.Warning, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None, window);
            }
        }
    }
}
