/*
 * Gives SurfaceIncutPoints values a TextBlockEditor over one static
 * SurfaceIncutPointsToStringConverter in both modes, so the editable and read-only requests return
 * identically built editors. Only the exact SurfaceIncutPoints type is matched, and a null type
 * throws through Guard.
 */
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.CommonValueObjects.Editors.Resolvers
{
    [EditorResolver]
    internal sealed class SurfaceIncutPointsEditorResolver : IEditorResolver
    {
        /// <summary>
        /// One converter, shared by the editors for both modes; it is made when the first editor is, not with the
        /// resolver.
        /// </summary>
        private static readonly SurfaceIncutPointsToStringConverter _converter = new SurfaceIncutPointsToStringConverter();

        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            return type == typeof(SurfaceIncutPoints);
        }

        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            // Because the converter is static, every resolver instance shares it, as do both
            // modes.
            return new TextBlockEditor(_converter);
        }

        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            return new TextBlockEditor(_converter);
        }
    }
}
