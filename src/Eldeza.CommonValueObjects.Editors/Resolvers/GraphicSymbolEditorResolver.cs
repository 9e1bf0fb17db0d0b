/*
 * Supplies editors for GraphicSymbolPath properties. The injected path provider is stored once and
 * passed to each GraphicSymbolEditor built for editing. Read-only display uses a text block with
 * GraphicSymbolPathToFileConverter and does not touch the provider.
 */
using System;
using Eldeza.GraphicSymbol.Gui;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;

namespace Eldeza.CommonValueObjects.Editors.Resolvers
{
    [EditorResolver]
    internal sealed class GraphicSymbolEditorResolver : IEditorResolver
    {
        private readonly IGraphicSymbolPathProvider _graphicSymbolPathProvider;

        public GraphicSymbolEditorResolver(IGraphicSymbolPathProvider graphicSymbolPathProvider)
        {
            Guard.ThrowIf.Argument.IsNull(graphicSymbolPathProvider);
            _graphicSymbolPathProvider = graphicSymbolPathProvider;
        }

        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type);
            // Only the exact GraphicSymbolPath type matches. The resolve methods never read their
            // type or description arguments.
            return type == typeof(GraphicSymbolPath);
        }

        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            // Each call builds a new editor, but all of them share the one provider instance.
            return new GraphicSymbolEditor(_graphicSymbolPathProvider);
        }

        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            return new TextBlockEditor(new GraphicSymbolPathToFileConverter(), null);
        }
    }
}
