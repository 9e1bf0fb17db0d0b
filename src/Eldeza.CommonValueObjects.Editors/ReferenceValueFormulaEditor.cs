using System.Windows;
using System.Windows.Data;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.Windows.Input;
using Eldeza.Xceed.Wpf.Toolkit.Primitives;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.Xceed.Wpf.Toolkit.TextBlockWithButton.Implementation;

namespace Eldeza.CommonValueObjects.Editors
{
    /// <summary>
    /// The property grid's editor of a tree item's reference value formula: the formula's text with a button that
    /// opens the formula window; the formula the window gives is written to the property.
    /// </summary>
    internal sealed class ReferenceValueFormulaEditor : TypeEditor<PropertyGridTextBlockWithButtonEditor>
    {
        private readonly IReferenceValueFormulaProvider _provider;
        private readonly ReferenceValueFormulaConverter _converter;
        private PropertyItem? _propertyItem;

        public ReferenceValueFormulaEditor(
            IReferenceValueFormulaProvider provider,
            IConcurrentReferenceValueFormulaRepresentationConverter referenceValueFormulaRepresentationConverter,
            IConcurrentActualFamilyFacadesDataProvider actualFamilyFacadesDataProvider)
        {
            Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
            _provider = provider;
            _converter = new ReferenceValueFormulaConverter(referenceValueFormulaRepresentationConverter, actualFamilyFacadesDataProvider);
        }

        protected override void SetValueDependencyProperty() => SetValueProperty(InputBase.TextProperty);

        protected override void SetControlProperties(PropertyItem propertyItem)
        {
            Guard.ThrowIf.Argument.IsNull(propertyItem, nameof(propertyItem));
            _propertyItem = propertyItem;
            SetEditorWatermarkBinding(InputBase.WatermarkProperty, propertyItem);
            Editor!.ButtonClickCommand = new RelayCommand(_ => true, OpenFormulaWindow);
        }

        /// <summary>
        /// The text shows the formula's pieces; it is never read back.
        /// </summary>
        protected override IValueConverter CreateValueConverter() => _converter;

        protected override IValueConverter CreateTooltipConverter() => _converter;

        private void OpenFormulaWindow(object? parameter)
        {
            // The window is owned by the one that holds the property grid; a cancelled window leaves the formula as it was.
            if (_propertyItem?.Value is ReferenceValueFormulaOfTreeItem initialFormula
                && _provider.TryProvide(parameter as Window ?? Window.GetWindow(Editor!), initialFormula, out var formula))
            {
                _propertyItem.Value = formula;
            }
        }
    }
}
