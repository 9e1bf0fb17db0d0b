using System.Collections.Generic;
using System.Windows.Input;
using Eldeza.Windows.Input;
using Prisarix.Common.Guard;

namespace Eldeza.GraphicSymbol.Gui
{
    /// <summary>
    /// Представляет ViewModel для окна повтора или пропуска копирования графического изображения.
    /// </summary>
    public sealed class RetrySkipCopyFileDialogViewModel
    {
        /// <summary>
        /// Инициализирует экземпляр <see cref="RetrySkipCopyFileDialogViewModel"/> для заданного набора наименований файлов графических изиображений.
        /// </summary>
        /// <param name="failedToCopyGraphicSymbols"></param>
        public RetrySkipCopyFileDialogViewModel(IReadOnlyList<string> failedToCopyGraphicSymbols)
        {
            // The list is stored as given, not copied. An empty list is accepted.
            Guard.ThrowIf.Argument.IsNull(failedToCopyGraphicSymbols, nameof(failedToCopyGraphicSymbols));
            FailedToCopyGraphicSymbols = failedToCopyGraphicSymbols;
            // Each command sets both flags, so the result reflects only the last button pressed.
            // At most one flag is ever true.
            RetryCommand = new RelayCommand(_ => true, _ =>
            {
                // Retry clears both flags: the current symbol is copied again.
                AreAllGraphicSymbolsNeedToSkip = false;
                IsGraphicSymbolNeedToSkip = false;
            });
            SkipCommand = new RelayCommand(_ => true, _ =>
            {
                // Skip marks only the current symbol. Skip all is cleared in case an earlier press
                // set it.
                AreAllGraphicSymbolsNeedToSkip = false;
                IsGraphicSymbolNeedToSkip = true;
            });
            SkipAllCommand = new RelayCommand(_ => true, _ =>
            {
                // Skip all leaves the per-symbol flag false; callers check
                // AreAllGraphicSymbolsNeedToSkip to skip the rest.
                AreAllGraphicSymbolsNeedToSkip = true;
                IsGraphicSymbolNeedToSkip = false;
            });
            CancelCommand = new RelayCommand(_ => true, _ =>
            {
                // Cancel leaves the flags in the same state as Retry, so a caller must tell them
                // apart by some other means than these flags.
                AreAllGraphicSymbolsNeedToSkip = false;
                IsGraphicSymbolNeedToSkip = false;
            });
        }

        /// <summary>
        /// Возвращает команду "Повторить".
        /// </summary>
        public ICommand RetryCommand { get; }

        /// <summary>
        /// Возвращает команду "Пропустить".
        /// </summary>
        public ICommand SkipCommand { get; }

        /// <summary>
        /// Возвращает команду "Пропустить все".
        /// </summary>
        public ICommand SkipAllCommand { get; }

        /// <summary>
        /// Возвращает команду "Отмена".
        /// </summary>
        public ICommand CancelCommand { get; }

        /// <summary>
        /// Возвращает флаг необходимости пропустить копирование текущего графического изображения.
        /// </summary>
        public bool IsGraphicSymbolNeedToSkip { get; private set; }

        /// <summary>
        /// Возвращает флаг необходимости пропустить копирование всех графических изображений.
        /// </summary>
        public bool AreAllGraphicSymbolsNeedToSkip { get; private set; }

        /// <summary>
        /// Возвращает набор наименований файлов графических изиображений, которые не удалось скопировать.
        /// </summary>
        public IReadOnlyList<string> FailedToCopyGraphicSymbols { get; }
    }
}
