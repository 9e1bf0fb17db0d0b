/*
 * A WPF dialog collects a ColorQuery whose five components (red, green, blue, alpha, by-layer) may
 * each stay null. Bindings go through the private ColorQueryDialogData. Each of its setters
 * replaces the immutable ColorQuery with a `with` copy that changes one component. The OK button
 * sets DialogResult, and callers read Data after the dialog returns true.
 */
using System.Windows;
using Eldeza.Editor.Basic.Events.PropertyChanging;

namespace Eldeza.CadProjectDemo.Commands.ColorChanging;

public sealed partial class ColorQueryDialog : Window
{
    private readonly ColorQueryDialogData _state;

    public ColorQueryDialog(string notSelectedComponentWatermark)
    {
        Guard.ThrowIf.Argument.IsNull(notSelectedComponentWatermark, nameof(notSelectedComponentWatermark));
        // The watermark text is fixed at construction and exposed to bindings through the data
        // context.
        _state = new ColorQueryDialogData { NotSelectedComponentWatermark = notSelectedComponentWatermark };
        // The data context is assigned before InitializeComponent, so the XAML bindings resolve
        // against _state from the start.
        DataContext = _state;
        InitializeComponent();
    }

    public ColorQuery Data => _state.Data;

    private void OnOkButtonClick(object sender, RoutedEventArgs e)
    {
        // On a window shown modally, setting DialogResult closes it and makes the show call return
        // true.
        DialogResult = true;
    }

    private sealed class ColorQueryDialogData
    {
        public byte? Red
        {
            get => Data.Red;
            set => Data = Data with { Red = value };
        }
        public byte? Green
        {
            get => Data.Green;
            set => Data = Data with { Green = value };
        }
        public byte? Blue
        {
            get => Data.Blue;
            set => Data = Data with { Blue = value };
        }
        public byte? Alpha
        {
            get => Data.Alpha;
            set => Data = Data with { Alpha = value };
        }
        public bool? IsByLayer
        {
            get => Data.IsByLayer;
            set => Data = Data with { IsByLayer = value };
        }

        /// <summary>
        /// The null-forgiving default only satisfies nullable analysis, because the constructor
        /// always sets this through its initializer.
        /// </summary>
        public string NotSelectedComponentWatermark { get; init; } = default!;
        /// <summary>
        /// Starts with all five components null. Only components the user sets become non-null.
        /// </summary>
        public ColorQuery Data { get; private set; } = new(null, null, null, null, null);
    }
}
