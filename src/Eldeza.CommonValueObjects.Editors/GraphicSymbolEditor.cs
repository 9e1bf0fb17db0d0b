using System.Windows.Data;
using Eldeza.GraphicSymbol.Gui;
using Eldeza.Windows.Input;
using Eldeza.Xceed.Wpf.Toolkit.Primitives;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.Xceed.Wpf.Toolkit.TextBlockWithButton.Implementation;

namespace Eldeza.CommonValueObjects.Editors
{
    /// <summary>
    /// The property grid's editor of a graphic symbol's path: the symbol's file name with a button that asks the path
    /// provider for another symbol; the path it gives is written to the property, a cancelled choice leaves it.
    /// </summary>
    internal sealed class GraphicSymbolEditor : TypeEditor<PropertyGridTextBlockWithButtonEditor>
    {
        private readonly IGraphicSymbolPathProvider _graphicSymbolPathProvider;
        private PropertyItem? _propertyItem;

        public GraphicSymbolEditor(IGraphicSymbolPathProvider graphicSymbolPathProvider)
        {
            Guard.ThrowIf.Argument.IsNull(graphicSymbolPathProvider, nameof(graphicSymbolPathProvider));
            _graphicSymbolPathProvider = graphicSymbolPathProvider;
        }

        protected override void SetValueDependencyProperty() => SetValueProperty(InputBase.TextProperty);

        protected override void SetControlProperties(PropertyItem propertyItem)
        {
            Guard.ThrowIf.Argument.IsNull(propertyItem, nameof(propertyItem));
            _propertyItem = propertyItem;
            SetEditorWatermarkBinding(InputBase.WatermarkProperty, propertyItem);
            Editor!.ButtonClickCommand = new RelayCommand(_ => true, _ => ChooseGraphicSymbol());
        }

        /// <summary>
        /// The text shows the file name; it is never read back. The tooltip shows the whole path.
        /// </summary>
        protected override IValueConverter CreateValueConverter() => new GraphicSymbolPathToFileConverter();

        private async void ChooseGraphicSymbol()
        {
            var path = await _graphicSymbolPathProvider.TryProvide();
            if (path is not null && _propertyItem is not null)
            {
                _propertyItem.Value = path;
            }
        }
    }
}
