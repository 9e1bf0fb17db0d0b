/*
 * Exposes a TextBox's selection start, selection length and focus as properties on the behavior,
 * so a binding can both read and set them. In one direction, the TextBox's SelectionChanged,
 * GotFocus and LostFocus events write into the behavior's properties. In the other, the
 * property-changed callbacks push new values into the attached TextBox. The callbacks compare each
 * value with the TextBox's current one before writing, so a value that came from the TextBox is
 * not written back to it. All three properties bind two-way by default.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Prisarix.Common.Guard;

namespace Eldeza.WPF.Controls.Behaviors;

public sealed class BindableTextBoxSelectionBehavior : Behavior<TextBox>
{
    /// <summary>
    /// These are registered as attached properties, but the instance wrappers below read and write
    /// them on the behavior itself. For that reason each callback acts only when the sender is a
    /// BindableTextBoxSelectionBehavior.
    /// </summary>
    public static readonly DependencyProperty SelectionStartProperty =
        DependencyProperty.RegisterAttached(
            nameof(SelectionStart),
            typeof(int),
            typeof(BindableTextBoxSelectionBehavior),
            new FrameworkPropertyMetadata(
                0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                SelectionStartChanged
            )
        );

    public static readonly DependencyProperty SelectionLengthProperty =
        DependencyProperty.RegisterAttached(
            nameof(SelectionLength),
            typeof(int),
            typeof(BindableTextBoxSelectionBehavior),
            new FrameworkPropertyMetadata(
                0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                SelectionLengthChanged
            )
        );

    /// <summary>
    /// Only a change to true acts on the TextBox, by focusing it. LostFocus writes false, but false
    /// never moves focus away.
    /// </summary>
    public static readonly DependencyProperty IsFocusedProperty =
        DependencyProperty.RegisterAttached(
            nameof(IsFocused),
            typeof(bool),
            typeof(BindableTextBoxSelectionBehavior),
            new FrameworkPropertyMetadata(
                false,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                FocusChanged
            )
        );

    public int SelectionStart
    {
        get => (int)(GetValue(SelectionStartProperty) ?? 0);
        set => SetValue(SelectionStartProperty, value);
    }

    public int SelectionLength
    {
        get => (int)(GetValue(SelectionLengthProperty) ?? 0);
        set => SetValue(SelectionLengthProperty, value);
    }

    public bool IsFocused
    {
        get => (bool)(GetValue(IsFocusedProperty) ?? false);
        set => SetValue(IsFocusedProperty, value);
    }

    protected override void OnAttached()
    {
        // With no TextBox there is nothing to hook, so base.OnAttached is skipped as well.
        if (AssociatedObject == null)
        {
            return;
        }

        base.OnAttached();

        ThrowIf.Field.IsNull(AssociatedObject);

        AssociatedObject.SelectionChanged += TextBoxSelectionChanged;
        AssociatedObject.GotFocus += TextBoxOnGotFocus;
        AssociatedObject.LostFocus += TextBoxOnLostFocus;
    }

    protected override void OnDetaching()
    {
        if (AssociatedObject == null)
        {
            return;
        }

        // These unhook the same three handlers added in OnAttached, so a detached TextBox no
        // longer writes into this behavior.
        AssociatedObject.SelectionChanged -= TextBoxSelectionChanged;
        AssociatedObject.GotFocus -= TextBoxOnGotFocus;
        AssociatedObject.LostFocus -= TextBoxOnLostFocus;
        base.OnDetaching();
    }

    private void TextBoxSelectionChanged(object sender, RoutedEventArgs e)
    {
        if (sender is TextBox textBox)
        {
            // Start is written before length. Writing SelectionStart runs its callback, which
            // finds the TextBox already holding that value and does nothing.
            SelectionStart = textBox.SelectionStart;
            SelectionLength = textBox.SelectionLength;
        }
    }

    private void TextBoxOnGotFocus(object sender, RoutedEventArgs e)
    {
        IsFocused = true;
    }

    private void TextBoxOnLostFocus(object sender, RoutedEventArgs e)
    {
        IsFocused = false;
    }

    private static void SelectionStartChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        if (sender is BindableTextBoxSelectionBehavior behaviour)
        {
            if (behaviour.AssociatedObject != null)
            {
                var textBox = behaviour.AssociatedObject;

                if (e.NewValue is int selectionStart)
                {
                    // This check stops the echo: a value that came from TextBoxSelectionChanged
                    // already matches, so no write happens and no further SelectionChanged is
                    // raised.
                    if (selectionStart != textBox.SelectionStart)
                    {
                        textBox.SelectionStart = selectionStart;
                    }
                }
            }
        }
    }

    private static void SelectionLengthChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        if (sender is BindableTextBoxSelectionBehavior behaviour)
        {
            if (behaviour.AssociatedObject != null)
            {
                var textBox = behaviour.AssociatedObject;

                if (e.NewValue is int selectionLength)
                {
                    // The same echo guard as for SelectionStart: the TextBox is written only when
                    // the bound length differs from its own.
                    if (selectionLength != textBox.SelectionLength)
                    {
                        textBox.SelectionLength = selectionLength;
                    }
                }
            }
        }
    }

    private static void FocusChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        if (sender is BindableTextBoxSelectionBehavior behaviour)
        {
            if (behaviour.AssociatedObject != null)
            {
                var textBox = behaviour.AssociatedObject;

                // The callback runs only when the value actually changes, so only a change from
                // false to true focuses the TextBox. A bound value that stays true does nothing.
                if (e.NewValue is bool isFocused && isFocused)
                {
                    textBox.Focus();
                }
            }
        }
    }
}
