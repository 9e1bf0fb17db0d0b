/*
 * Lookless WPF control for the footer of an expression editor. Its caption, editor content, two
 * commands and validity flag are dependency properties. Clicks on the template's button named
 * SaveButton become a SaveRequested event. OnApplyTemplate finds that button each time a template
 * is applied and moves the click handler onto it. The handler raises the event only while
 * IsExpressionValid is true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Eldeza.ExpressionEditor.Visualization.View
{
    public sealed class ExpressionEditorFooterControl : Control
    {
        /// <summary>
        /// Raised with this control as sender and EventArgs.Empty, only from the save button's
        /// click and only while IsExpressionValid is true.
        /// </summary>
        public event EventHandler? SaveRequested;

        public static readonly DependencyProperty CaptionProperty
            = DependencyProperty.Register(
                nameof(Caption),
                typeof(string),
                typeof(ExpressionEditorFooterControl));

        public static readonly DependencyProperty EditorContentProperty
            = DependencyProperty.Register(
                nameof(EditorContent),
                typeof(UIElement),
                typeof(ExpressionEditorFooterControl));

        public static readonly DependencyProperty ShowFunctionsListCommandProperty
            = DependencyProperty.Register(
                nameof(ShowFunctionsListCommand),
                typeof(ICommand),
                typeof(ExpressionEditorFooterControl));

        public static readonly DependencyProperty CheckCommandProperty
            = DependencyProperty.Register(
                nameof(CheckCommand),
                typeof(ICommand),
                typeof(ExpressionEditorFooterControl));

        /// <summary>
        /// Defaults to false, so save clicks do nothing until a value or a binding sets it to true.
        /// </summary>
        public static readonly DependencyProperty IsExpressionValidProperty
            = DependencyProperty.Register(
                nameof(IsExpressionValid),
                typeof(bool),
                typeof(ExpressionEditorFooterControl),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// The template must contain a Button with this name for saving to work. If that part is
        /// missing or is not a Button, _saveButton stays null and no event is ever raised.
        /// </summary>
        private const string SaveButtonName = "SaveButton";
        private Button _saveButton;

        static ExpressionEditorFooterControl()
        {
            // Sets the default style key to this type, so WPF applies the style keyed by
            // ExpressionEditorFooterControl, which supplies the template.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ExpressionEditorFooterControl),
                new FrameworkPropertyMetadata(typeof(ExpressionEditorFooterControl)));
        }

        public string Caption
        {
            get => (string)GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }

        public UIElement EditorContent
        {
            get => (UIElement)GetValue(EditorContentProperty);
            set => SetValue(EditorContentProperty, value);
        }

        public ICommand ShowFunctionsListCommand
        {
            get => (ICommand)GetValue(ShowFunctionsListCommandProperty);
            set => SetValue(ShowFunctionsListCommandProperty, value);
        }

        public ICommand CheckCommand
        {
            get => (ICommand)GetValue(CheckCommandProperty);
            set => SetValue(CheckCommandProperty, value);
        }

        public bool IsExpressionValid
        {
            get => (bool)GetValue(IsExpressionValidProperty);
            set => SetValue(IsExpressionValidProperty, value);
        }

        public override void OnApplyTemplate()
        {
            // Detaching from the previous button first means a re-applied template neither leaves
            // the old button wired to this control nor hooks the handler twice.
            if (_saveButton != null)
            {
                _saveButton.Click -= OnSaveClick;
            }

            base.OnApplyTemplate();

            // `as` yields null instead of throwing when the named part is not a Button.
            _saveButton = GetTemplateChild(SaveButtonName) as Button;
            if (_saveButton != null)
            {
                _saveButton.Click += OnSaveClick;
            }
        }

        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            if (IsExpressionValid)
            {
                SaveRequested?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
