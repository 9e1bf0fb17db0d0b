/*
 * Property grid editor for FilePath. It gives the grid the text-block control owned by a
 * FilePathControl. It binds the property item's value two-way to that control's SelectedPath, not
 * to a property of the displayed control, and the tooltip shows the full path.
 */
using System;
using System.Windows.Data;
using Eldeza.Core.Wpf;
using Eldeza.Xceed.Wpf.Toolkit.Primitives;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.Xceed.Wpf.Toolkit.TextBlockWithButton.Implementation;

namespace Eldeza.CommonValueObjects.Editors
{
    public sealed class FilePathEditor : TypeEditor<TextBlockWithButton>
    {
        private readonly FilePathControl _control;

        public FilePathEditor(IModalWindowService windowService)
        {
            Guard.ThrowIf.Argument.IsNull(windowService, nameof(windowService));
            
            // One control per editor; CreateEditor returns the same text-block instance on every
            // call.
            _control = new(windowService);
        }

        protected override TextBlockWithButton CreateEditor()
        {
            return _control.PropertyGridTextBlockWithButton;
        }

        protected override void ResolveValueBinding(PropertyItem propertyItem, Type propertyType, PropertyGridEditorResolver propertyGridEditorResolver)
        {
            Guard.ThrowIf.Argument.IsNull(propertyItem, nameof(propertyItem));
            
            // Binds to the FilePathControl, so selecting a file writes a new FilePath straight
            // into the property item's Value.
            Binding binding = new Binding(nameof(PropertyItem.Value))
            {
                Source = propertyItem, UpdateSourceTrigger = UpdateSourceTrigger.Default, Mode = BindingMode.TwoWay
            };
            System.Windows.Data.BindingOperations.SetBinding(_control, FilePathControl.SelectedPathProperty, binding);
        }

        protected override void SetControlProperties(PropertyItem propertyItem)
        {
            Guard.ThrowIf.Argument.IsNull(propertyItem, nameof(propertyItem));
            Guard.ThrowIf.Field.IsNull(InputBase.WatermarkProperty, nameof(InputBase.WatermarkProperty));
            
            base.SetEditorWatermarkBinding(InputBase.WatermarkProperty, propertyItem);
        }

        protected override IValueConverter? CreateTooltipConverter()
        {
            return new FilePathToStringConverter();
        }
        
        /// <summary>
        /// Left empty because the value binding is set on _control in ResolveValueBinding.
        /// </summary>
        protected override void SetValueDependencyProperty()
        {
            // Do nothing
        }
    }
}
