/*
 * Hosts a text-block-with-button editor for an IfcImportMaskOfTreeItem held in the Mask dependency
 * property. Each Mask change is formatted by the converter and written to the text block. The
 * button asks the provider for a new mask for the current mask's tree item and stores it in Mask
 * only when the provider reports success. Mask binds two-way by default, so a new mask reaches
 * whatever Mask is bound to.
 */
using System;
using System.Globalization;
using Prisarix.Common.Guard;
using System.Windows;
using System.Windows.Controls;
using Eldeza.Windows.Input;

using Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.Xceed.Wpf.Toolkit.TextBlockWithButton.Implementation;

#nullable enable

namespace Eldeza.IfcMapping.Visualization.Implementation.Editors
{
    internal sealed class IfcImportMaskControl : Control
    {
        public IfcImportMaskControl(IIfcImportMaskProvider provider, IfcImportMaskToStringConverter converter)
        {
            Guard.ThrowIf.Argument.IsNull<IIfcImportMaskProvider>(provider, "provider");
            Guard.ThrowIf.Argument.IsNull<IfcImportMaskToStringConverter>(converter, "converter");
            _provider = provider;
            _converter = converter;
            PropertyGridTextBlockWithButtonEditor propertyGridTextBlockWithButtonEditor = new PropertyGridTextBlockWithButtonEditor
            {
                ButtonClickCommand = new RelayCommand((object _) => true, OpenEditor)
            };
            TextBlockWithButton = propertyGridTextBlockWithButtonEditor;
        }

        public PropertyGridTextBlockWithButtonEditor TextBlockWithButton { get; }

        public IfcImportMaskOfTreeItem Mask
        {
            get
            {
                // The default is Empty, so this throws only if a null was stored without going
                // through this setter, for example by a binding.
                return (IfcImportMaskOfTreeItem?)GetValue(MaskProperty) ?? throw new InvalidOperationException("Mask is not initialized");
            }
            set
            {
                Guard.ThrowIf.Argument.IsNull<IfcImportMaskOfTreeItem>(value, "value");
                SetValue(MaskProperty, value);
            }
        }

        private static void OnMaskChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            IfcImportMaskControl control = (IfcImportMaskControl)sender;
            // The converter may return a TextBlock or a string, and SetStyledText handles both.
            // WPF does not raise this callback for the registered default value, so the text is
            // first set on the first real change.
            object text = control._converter.Convert(args.NewValue, typeof(object), null, CultureInfo.CurrentCulture);
            control.TextBlockWithButton.SetStyledText(text);
        }

        private void OpenEditor(object? parameter)
        {
            // A Window given as the command parameter is preferred; otherwise the window that
            // hosts the shown text block is used.
            Window ownerWindow = parameter as Window ?? Window.GetWindow(TextBlockWithButton);
            if (_provider.TryProvide(ownerWindow, Mask.TreeItem, out IfcImportMaskOfTreeItem mask))
            {
                // SetCurrentValue keeps the binding on MaskProperty, so the two-way binding
                // carries the new mask to its source. A false result from TryProvide leaves Mask
                // as it was.
                SetCurrentValue(MaskProperty, mask);
            }
        }

        private readonly IIfcImportMaskProvider _provider;
        private readonly IfcImportMaskToStringConverter _converter;

        public static readonly DependencyProperty MaskProperty = DependencyProperty.Register("Mask", typeof(IfcImportMaskOfTreeItem), typeof(IfcImportMaskControl), new FrameworkPropertyMetadata(IfcImportMaskOfTreeItem.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnMaskChanged));
    }
}
