using Eldeza.ProjectExplorer.ViewModels;
using Guard;
using System.Windows;
using System.Windows.Input;

namespace Eldeza.ProjectExplorer.Views
{
    /// <summary>
    ///     Окно ввода шифра и наименования элемента.
    /// </summary>
    public sealed partial class CodeAndTitleInputWindow
    {
        /// <summary>
        ///     Создаёт окно CodeAndTitleInputWindow.
        /// </summary>
        /// <param name="windowTitle">
        ///     Не <c>null</c> заголовок окна.
        /// </param>
        /// <param name="codeLabel">
        ///     Не <c>null</c> заголовок поля шифра.
        /// </param>
        /// <param name="codeWatermark">
        ///     Не <c>null</c> водяной знак поля шифра.
        /// </param>
        /// <param name="titleLabel">
        ///     Не <c>null</c> заголовок поля наименования.
        /// </param>
        /// <param name="titleWatermark">
        ///     Не <c>null</c> водяной знак поля наименования.
        /// </param>
        /// <param name="codeAndTitleInputViewModel">
        ///     Не <c>null</c> модель представления CodeAndTitleInput.
        /// </param>
        public CodeAndTitleInputWindow(string windowTitle, string codeLabel, string codeWatermark, string titleLabel,
            string titleWatermark, IConcurrentCodeAndTitleInputViewModel codeAndTitleInputViewModel)
        {
            ThrowIf.Argument.IsNull(windowTitle, nameof(windowTitle));
            ThrowIf.Argument.IsNull(codeLabel, nameof(codeLabel));
            ThrowIf.Argument.IsNull(codeWatermark, nameof(codeWatermark));
            ThrowIf.Argument.IsNull(titleLabel, nameof(titleLabel));
            ThrowIf.Argument.IsNull(titleWatermark, nameof(titleWatermark));
            ThrowIf.Argument.IsNull(codeAndTitleInputViewModel, nameof(codeAndTitleInputViewModel));

            Title = windowTitle;
            DataContext = codeAndTitleInputViewModel;

            InitializeComponent();

            CodeField.Label = codeLabel;
            CodeField.Watermark = codeWatermark;
            TitleField.Label = titleLabel;
            TitleField.Watermark = titleWatermark;

            FocusManager.SetFocusedElement(this, CodeField.FieldTextBox);
        }
    }
}
