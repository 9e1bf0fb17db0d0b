using Guard;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Eldeza.ProjectExplorer.Views
{
    /// <summary>
    ///     Элемент управления LabeledTextField.
    /// </summary>
    public sealed partial class LabeledTextField
    {
        /// <summary>
        ///     Создаёт элемент управления LabeledTextField.
        /// </summary>
        public LabeledTextField()
        {
            InitializeComponent();

            FieldLabel.SetBinding(ContentControl.ContentProperty, new Binding(nameof(Label))
            {
                Source = this
            });

            FieldTextBox.SetBinding(Xceed.Wpf.Toolkit.WatermarkTextBox.Implementation.WatermarkTextBox.WatermarkProperty, new Binding(nameof(Watermark))
            {
                Source = this
            });

            FieldTextBox.SetBinding(TextBox.TextProperty, new Binding(nameof(Text))
            {
                Source = this,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });
        }

        #region DP: Label

        /// <summary>
        ///     Получает или задаёт заголовок текстового поля.
        /// </summary>
        public string Label
        {
            get => GetValue(LabelProperty) as string ?? string.Empty;
            set
            {
                ThrowIf.Argument.IsNull(value, nameof(value));
                SetValue(LabelProperty, value);
            }
        }

        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register(nameof(Label), typeof(string), typeof(LabeledTextField), new PropertyMetadata(string.Empty));

        #endregion

        #region DP: Watermark

        /// <summary>
        ///     Получает или задаёт водяной знак текстового поля.
        /// </summary>
        public string Watermark
        {
            get => GetValue(WatermarkProperty) as string ?? string.Empty;
            set
            {
                ThrowIf.Argument.IsNull(value, nameof(value));
                SetValue(WatermarkProperty, value);
            }
        }

        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register(nameof(Watermark), typeof(string), typeof(LabeledTextField), new PropertyMetadata(string.Empty));

        #endregion

        #region DP: Text

        /// <summary>
        ///     Получает или задаёт текст текстового поля.
        /// </summary>
        public string Text
        {
            get => GetValue(TextProperty) as string ?? string.Empty;
            set
            {
                ThrowIf.Argument.IsNull(value, nameof(value));
                SetValue(TextProperty, value);
            }
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(nameof(Text), typeof(string), typeof(LabeledTextField),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        #endregion
    }
}
