/*
 * Backs the dialog for replacing an IFC model file: it holds the chosen path, validates it, and
 * derives the shown texts and whether OK may be pressed. The constructor applies the initial path
 * without notifying. Later choices, from the choose-file command or from outside, go through
 * SetDisplayedFile, which recomputes the state and then notifies about all five bound properties.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Eldeza.IfcImport.Primitives;
using Eldeza.Windows.Input;
using Prisarix.Common.Guard;

namespace Eldeza.ImportToProject.Visualization
{
    /// <summary>
    /// Отображает пути к моделям и задаёт загрузку новых.
    /// </summary>
    public sealed class UpdateIfcModelFileViewModel : INotifyPropertyChanged
    {
        private readonly IIfcModelFileSelector _fileSelector;
        private readonly IIfcFilePathValidator _pathValidator;

        private readonly string _componentNames;
        /// <summary>
        /// This field is null when no file is selected, and it decides whether OK is enabled;
        /// FilePath does not.
        /// </summary>
        private IfcModelFilePath _selectedFilePath;

        /// <summary>
        /// initialFilePath может быть равен null.
        /// </summary>
        public UpdateIfcModelFileViewModel(IfcModelFilePath initialFilePath, string componentNames, 
            IIfcModelFileSelector fileSelector, IIfcFilePathValidator pathValidator)
        {
            Guard.ThrowIf.Argument.IsNull(componentNames, nameof(componentNames));
            Guard.ThrowIf.Argument.IsNull(fileSelector, nameof(fileSelector));
            Guard.ThrowIf.Argument.IsNull(pathValidator, nameof(pathValidator));
            
            _fileSelector = fileSelector;
            _pathValidator = pathValidator;
            _componentNames = componentNames;
            
            ChooseFileCommand = new DelegateCommand(_ => OnChooseFile());

            FilePath = string.Empty;
            WarningMessage = string.Empty;
            ErrorMessage = null;
            
            // No notifications are needed here, because nothing can subscribe to PropertyChanged
            // before construction ends.
            ApplySelectedFile(initialFilePath);
        }

        /// <summary>
        /// Путь к файлу.
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// Сообщение-предупреждение.
        /// Если пустое - нет сообщения.
        /// </summary>
        public string WarningMessage { get; private set; }

        /// <summary>
        /// Сообщение об ошибке. null - ошибок нет.
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Есть ошибка.
        /// </summary>
        public bool HasError => ErrorMessage is not null;

        /// <summary>
        /// Доступно ли подтверждение выбора.
        /// </summary>
        public bool IsOkEnabled => _selectedFilePath is not null && ErrorMessage is null;

        /// <summary>
        /// Выбор файла.
        /// </summary>
        public ICommand ChooseFileCommand { get; }
        
        /// <summary>
        /// Изменение свойства.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Выделяет файл для отображения.
        /// </summary>
        public void SetDisplayedFile(IfcModelFilePath filePath)
        {
            // State is updated first, so handlers that read the properties during the
            // notifications below see the new values.
            ApplySelectedFile(filePath);
            
            OnPropertyChanged(nameof(FilePath));
            OnPropertyChanged(nameof(WarningMessage));
            OnPropertyChanged(nameof(ErrorMessage));
            OnPropertyChanged(nameof(HasError));
            OnPropertyChanged(nameof(IsOkEnabled));
        }
        
        private void ApplySelectedFile(IfcModelFilePath filePath)
        {
            _selectedFilePath = filePath;
            FilePath = filePath?.FullPath ?? string.Empty;
            
            // A null path gives no error, an empty warning and an empty shown path. OK is then
            // disabled because the field is null, not because of an error.
            ErrorMessage = filePath is null ? null : MapValidationError(_pathValidator.Validate(filePath));
            // This is built after FilePath is assigned, because the warning text uses the new
            // shown path together with the component names.
            WarningMessage = filePath is null ? string.Empty : ImportToProject.Visualization.Resources.Strings
                .UpdateIfcModelWarningText(_componentNames, FilePath);
        }
        
        private static string MapValidationError(IfcFileStatus error)
        {
            // Ok maps to null, meaning no error. A status outside the four listed throws
            // ArgumentOutOfRangeException instead of being shown.
            return error switch
            {
                IfcFileStatus.Ok => null,
                IfcFileStatus.FileNotFound => CommonFileUtils.Resources.Strings.FileNotFound,
                IfcFileStatus.AccessDenied => CommonFileUtils.Resources.Strings.FileReadAccessDenied,
                IfcFileStatus.PathTooLong => CommonFileUtils.Resources.Strings.SelectedFilePathIsTooLong,
                _ => throw new ArgumentOutOfRangeException(nameof(error), error, null)
            };
        }
        
        private void OnChooseFile()
        {
            // If the selector reports no choice, the current path, messages and OK state stay as
            // they were.
            if (!_fileSelector.TrySelectFile(out var filePath))
            {
                return;
            }

            SetDisplayedFile(filePath);
        }
        
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
