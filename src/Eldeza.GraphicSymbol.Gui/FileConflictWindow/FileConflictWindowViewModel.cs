/*
 * Holds what the file conflict dialog shows and records which of its three buttons the user
 * pressed. The constructor checks both symbol data objects, builds the message from the
 * destination folder and the current file's name, and wires each button command to set Result.
 * Result keeps its default, Replace, until a command runs, so a caller that reads it after the
 * window closes without any button press gets Replace.
 */
using System.IO;
using System.Windows.Input;
using Eldeza.Windows.Input;
using Eldeza.GraphicSymbol.Gui.Resources;

namespace Eldeza.GraphicSymbol.Gui.FileConflictWindow
{
    public sealed class FileConflictWindowViewModel
    {
        internal FileConflictWindowViewModel(GraphicSymbolData currentFileData, GraphicSymbolData destinationFileData, string destinationFolder)
        {
            Guard.ThrowIf.Argument.IsNull(destinationFileData, nameof(destinationFileData));
            Guard.ThrowIf.Argument.IsNull(currentFileData, nameof(currentFileData));
            // The message names the folder the file is copied into and the file name without
            // folder or extension, so "C:\lib\Valve.sym" is shown as "Valve".
            var label= Path.GetFileNameWithoutExtension(currentFileData.Path.Path);
            FileConflictLabel = Strings.FolderAlreadyContainsFile(destinationFolder, label);
            CurrentFileData = currentFileData;
            DestinationFileData = destinationFileData;

            // Each command can always execute and ignores its parameter; running one only stores
            // its choice, and a later press overwrites an earlier one.
            ReplaceButtonCommand = new RelayCommand(_ => true, _ => Result = FileConflictResult.Replace);
            DoNotReplaceButtonCommand = new RelayCommand(_ => true, _ => Result = FileConflictResult.DoNotReplace);
            LeaveBothButtonCommand = new RelayCommand(_ => true, _ => Result = FileConflictResult.LeaveBoth);

        }

        public string FileConflictLabel { get; }

        public GraphicSymbolData CurrentFileData { get; }

        public GraphicSymbolData DestinationFileData { get; }

        public ICommand ReplaceButtonCommand { get; }
        public ICommand DoNotReplaceButtonCommand { get; }
        public ICommand LeaveBothButtonCommand { get; }
        public FileConflictResult Result { get; private set; }
    }
}
