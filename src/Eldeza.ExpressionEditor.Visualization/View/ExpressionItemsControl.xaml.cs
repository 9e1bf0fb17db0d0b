/*
 * Code-behind for a user control that shows a headed list of items with add and remove commands.
 * Every setting is a dependency property, so a parent can bind it, and the constructor loads the
 * XAML content. This class only declares and exposes the properties; its own code never reads
 * them. SelectedItem binds two-way by default, and EditingButtonsVisibility starts as Visible.
 * Every other property starts as null until set or bound.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Eldeza.ExpressionEditor.Visualization.View
{
    public sealed partial class ExpressionItemsControl : UserControl
    {
        /// <summary>
        /// Registered without metadata, so this property, like the others here that have no
        /// default, starts as null.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty
            = DependencyProperty.Register(
                nameof(ItemsSource),
                typeof(IEnumerable),
                typeof(ExpressionItemsControl));

        /// <summary>
        /// BindsTwoWayByDefault makes a binding without an explicit Mode write the selection back
        /// to its source. It is the only property here with that option, and its default is null.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty
            = DependencyProperty.Register(
                nameof(SelectedItem),
                typeof(object),
                typeof(ExpressionItemsControl),
                new FrameworkPropertyMetadata(
                    default,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty ItemTemplateProperty
            = DependencyProperty.Register(
                nameof(ItemTemplate),
                typeof(DataTemplate),
                typeof(ExpressionItemsControl));

        public static readonly DependencyProperty HeaderProperty
            = DependencyProperty.Register(
                nameof(Header),
                typeof(string),
                typeof(ExpressionItemsControl));

        /// <summary>
        /// The add and remove commands are ICommand values supplied by the owner; this class never
        /// executes them itself.
        /// </summary>
        public static readonly DependencyProperty AddCommandProperty
            = DependencyProperty.Register(
                nameof(AddCommand),
                typeof(ICommand),
                typeof(ExpressionItemsControl));

        public static readonly DependencyProperty RemoveCommandProperty
            = DependencyProperty.Register(
                nameof(RemoveCommand),
                typeof(ICommand),
                typeof(ExpressionItemsControl));

        /// <summary>
        /// The add and remove tooltip texts are plain strings with no default, so they are null
        /// until set.
        /// </summary>
        public static readonly DependencyProperty AddToolTipProperty
            = DependencyProperty.Register(
                nameof(AddToolTip),
                typeof(string),
                typeof(ExpressionItemsControl));

        public static readonly DependencyProperty RemoveToolTipProperty
            = DependencyProperty.Register(
                nameof(RemoveToolTip),
                typeof(string),
                typeof(ExpressionItemsControl));

        /// <summary>
        /// The only property here with a non-null default (Visible), so its getter's unboxing cast
        /// always has a value to unbox.
        /// </summary>
        public static readonly DependencyProperty EditingButtonsVisibilityProperty
            = DependencyProperty.Register(
                nameof(EditingButtonsVisibility),
                typeof(Visibility),
                typeof(ExpressionItemsControl),
                new PropertyMetadata(Visibility.Visible));

        public ExpressionItemsControl()
        {
            // InitializeComponent loads the markup from the matching XAML file, and the elements
            // it defines exist only after it runs.
            InitializeComponent();
        }

        public IEnumerable ItemsSource
        {
            // Each getter casts the stored value, so an unset ItemsSource reads as null.
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public object SelectedItem
        {
            // Returned without a cast, so an object of any type can be the selection.
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public string Header
        {
            get => (string)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public ICommand AddCommand
        {
            get => (ICommand)GetValue(AddCommandProperty);
            set => SetValue(AddCommandProperty, value);
        }

        public ICommand RemoveCommand
        {
            get => (ICommand)GetValue(RemoveCommandProperty);
            set => SetValue(RemoveCommandProperty, value);
        }

        public string AddToolTip
        {
            get => (string)GetValue(AddToolTipProperty);
            set => SetValue(AddToolTipProperty, value);
        }

        public string RemoveToolTip
        {
            get => (string)GetValue(RemoveToolTipProperty);
            set => SetValue(RemoveToolTipProperty, value);
        }

        public Visibility EditingButtonsVisibility
        {
            get => (Visibility)GetValue(EditingButtonsVisibilityProperty);
            set => SetValue(EditingButtonsVisibilityProperty, value);
        }
    }
}
