// Stands in for PropertyGridEditorResolver of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.PropertyPage.Interfaces;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation
{
    /// <summary>
    /// The property grid's editor resolvers: the first that supports a property type gives its editor.
    /// </summary>
    public sealed class PropertyGridEditorResolver
    {
        private readonly IReadOnlyList<IEditorResolver> _resolvers;

        public PropertyGridEditorResolver(IEnumerable<IEditorResolver> resolvers)
        {
            Guard.ThrowIf.Argument.IsNull(resolvers, nameof(resolvers));
            _resolvers = resolvers.ToList();
        }

        /// <summary>
        /// Null when no resolver supports the type.
        /// </summary>
        public ITypeEditor? ResolveEditor(Type propertyType, IPropertyDescription? propertyDescription, bool isReadOnly)
        {
            Guard.ThrowIf.Argument.IsNull(propertyType, nameof(propertyType));
            var resolver = _resolvers.FirstOrDefault(r => r.IsSupport(propertyType));
            return isReadOnly
                ? resolver?.ResolveReadOnlyEditor(propertyType, propertyDescription)
                : resolver?.ResolveEditor(propertyType, propertyDescription);
        }
    }
}
