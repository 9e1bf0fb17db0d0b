/*
 * Property grid type editor that edits an import mask through an IfcImportMaskControl. The grid
 * shows the control's text-block-with-button, and the property item's Value is bound two-way to
 * the control's Mask. The same converter instance formats the text and the tooltip.
 */
using System;
using Prisarix.Common.Guard;
using System.Windows.Data;
using Eldeza.Xceed.Wpf.Toolkit.TextBlockWithButton.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.Primitives;
using Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;


#nullable enable

namespace Eldeza.IfcMapping.Visualization.Implementation.Editors
{
    internal sealed class IfcImportMaskEditor : TypeEditor<TextBlockWithButton>
    {
        private readonly IfcImportMaskControl _control;
        private readonly IfcImportMaskToStringConverter _converter;

        public IfcImportMaskEditor(IIfcImportMaskProvider provider)
        {
            Guard.ThrowIf.Argument.IsNull<IIfcImportMaskProvider>(provider, "provider");
            _converter = new IfcImportMaskToStringConverter();
            _control = new IfcImportMaskControl(provider, _converter);
        }

        protected override TextBlockWithButton? CreateEditor()
        {
            // Returns the single element built with the control in the constructor, on every call.
            return _control.TextBlockWithButton;
        }

        protected override void ResolveValueBinding(PropertyItem propertyItem, Type propertyType, PropertyGridEditorResolver propertyGridEditorResolver)
        {
            Guard.ThrowIf.Argument.IsNull<PropertyItem>(propertyItem, "propertyItem");
            // With the PropertyChanged trigger, a mask picked in the dialog reaches the property
            // item immediately rather than on focus loss.
            Binding binding = new("Value")
            {
                Source = propertyItem,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            // Bound on the control, not on the editing element; the control's Mask callback
            // updates the element's text.
            BindingOperations.SetBinding(_control, IfcImportMaskControl.MaskProperty, binding);
        }

        protected override void SetControlProperties(PropertyItem propertyItem)
        {
            Guard.ThrowIf.Argument.IsNull<PropertyItem>(propertyItem, "propertyItem");
            SetEditorWatermarkBinding(InputBase.WatermarkProperty, propertyItem);
        }

        protected override IValueConverter CreateTooltipConverter()
        {
            return _converter;
        }

        /// <summary>
        /// Left empty because ResolveValueBinding binds the value to the control's Mask instead of
        /// to a property of the editing element.
        /// </summary>
        protected override void SetValueDependencyProperty()
        {
        }
    }
}
