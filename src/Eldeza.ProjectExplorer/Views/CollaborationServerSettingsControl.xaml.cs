using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Eldeza.ProjectExplorer.Views
{
    /// <summary>
    ///     Элемент управления CollaborationServerSettingsControl.
    /// </summary>
    public sealed partial class CollaborationServerSettingsControl
    {
        /// <summary>
        ///     Создаёт элемент управления CollaborationServerSettingsControl.
        /// </summary>
        public CollaborationServerSettingsControl()
        {
            InitializeComponent();
        }

        private void ServerUrlTextBoxOnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
                return;

            var textBox = (TextBox) sender;
            var bindingExpression = textBox.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression == null || !bindingExpression.IsDirty)
                return;

            bindingExpression.UpdateSource();

            e.Handled = true;
        }
    }
}
