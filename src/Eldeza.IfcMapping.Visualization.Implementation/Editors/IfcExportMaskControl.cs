/*
 * Hosts a text-block-with-button editor for an IfcExportMaskOfTreeItem held in the Mask dependency
 * property. Each Mask change is turned into display text by the converter and written to the text
 * block. Clicking the button asks the provider for a new mask for the current mask's tree item
 * and, on success, stores it back into Mask. Mask binds two-way by default, so a mask chosen in
 * the dialog flows to whatever Mask is bound to.
 */
using System;
using System.Globalization;
using Prisarix.Common.Guard;
using System.Windows;
using System.Windows.Controls;
using Eldeza.Windows.Input;

using Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.Xceed.Wpf.Toolkit.TextBlockWithButton.Implementation;

#nullable enable

namespace Eldeza.IfcMapping.Visualization.Implementation.Editors
{
    internal sealed class IfcExportMaskControl : Control
    {
        public IfcExportMaskControl(IIfcExportMaskProvider provider, IfcExportMaskToStringConverter converter)
        {
            Guard.ThrowIf.Argument.IsNull<IIfcExportMaskProvider>(provider, "provider");
            Guard.ThrowIf.Argument.IsNull<IfcExportMaskToStringConverter>(converter, "converter");
            _provider = provider;
            _converter = converter;
            PropertyGridTextBlockWithButtonEditor propertyGridTextBlockWithButtonEditor = new PropertyGridTextBlockWithButtonEditor
            {
                ButtonClickCommand = new RelayCommand((object _) => true, OpenEditor)
            };
            TextBlockWithButton = propertyGridTextBlockWithButtonEditor;
        }

        public PropertyGridTextBlockWithButtonEditor TextBlockWithButton { get; }

        public IfcExportMaskOfTreeItem Mask
        {
            get
            {
                // The default is Empty, so this throws only if a null reached the property without
                // going through this setter, for example from a binding.
                return (IfcExportMaskOfTreeItem?)GetValue(MaskProperty) ?? throw new InvalidOperationException("Mask is not initialized");
            }
            set
            {
                Guard.ThrowIf.Argument.IsNull<IfcExportMaskOfTreeItem>(value, "value");
                SetValue(MaskProperty, value);
            }
        }

        private static void OnMaskChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            IfcExportMaskControl control = (IfcExportMaskControl)sender;
            // The converter may return a TextBlock or a string, and SetStyledText handles both.
            // WPF does not raise this callback for the registered default, so the text is first
            // set on the first real change.
            object text = control._converter.Convert(args.NewValue, typeof(object), null, CultureInfo.CurrentCulture);
            control.TextBlockWithButton.SetStyledText(text);
        }

        private void OpenEditor(object? parameter)
        {
            // A Window passed as the command parameter wins; otherwise the window hosting the text
            // block is used, because the text block is the element that is shown.
            Window ownerWindow = parameter as Window ?? Window.GetWindow(TextBlockWithButton);
            if (_provider.TryProvide(ownerWindow, Mask.TreeItem, out IfcExportMaskOfTreeItem mask))
            {
                // SetCurrentValue leaves the binding on MaskProperty in place, unlike SetValue, so
                // the two-way binding pushes the new mask to its source. When TryProvide returns
                // false, Mask stays unchanged.
                SetCurrentValue(MaskProperty, mask);
            }
        }

        private readonly IIfcExportMaskProvider _provider;
        private readonly IfcExportMaskToStringConverter _converter;

        public static readonly DependencyProperty MaskProperty = DependencyProperty.Register("Mask", typeof(IfcExportMaskOfTreeItem), typeof(IfcExportMaskControl), new FrameworkPropertyMetadata(IfcExportMaskOfTreeItem.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnMaskChanged));
    }
}
