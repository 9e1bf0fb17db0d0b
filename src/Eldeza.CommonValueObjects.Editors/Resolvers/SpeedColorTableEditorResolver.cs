/*
 * Supplies a SpeedColorTableEditor for speed-to-color tables in both modes, and the two differ
 * only in IsReadOnly. One color table provider, checked for null in the constructor, is passed to
 * every editor the resolver creates.
 */
using System;
using System.Collections.Generic;
using Eldeza.HVAC.ValueObjects;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.VelocityColorTable.Gui;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;

namespace Eldeza.CommonValueObjects.Editors.Resolvers
{
    [EditorResolver]
    internal sealed class SpeedColorTableEditorResolver : IEditorResolver
    {
        private readonly ISpeedColorTableProvider _colorTableProvider;

        public SpeedColorTableEditorResolver(ISpeedColorTableProvider colorTableProvider)
        {
            Guard.ThrowIf.Argument.IsNull(colorTableProvider, nameof(colorTableProvider));
            _colorTableProvider = colorTableProvider;
        }

        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            // Checks assignability instead of equality, so any type implementing
            // IReadOnlyList<SpeedColorPair>, such as List<SpeedColorPair> or SpeedColorPair[], is
            // matched.
            return typeof(IReadOnlyList<SpeedColorPair>).IsAssignableFrom(type);
        }

        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            // Builds a new editor on each call; the two Resolve methods differ only in the
            // IsReadOnly value they set.
            return new SpeedColorTableEditor(_colorTableProvider)
            {
                IsReadOnly = false
            };
        }

        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            return new SpeedColorTableEditor(_colorTableProvider)
            {
                IsReadOnly = true
            };
        }
    }
}
