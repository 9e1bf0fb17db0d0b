/*
 * Provides editors for FilePath properties. The editable editor receives the modal window service
 * injected at construction. The read-only view is a text block that formats the path through
 * FilePathToStringConverter, so it does not involve the window service.
 */
using System;
using Eldeza.Core.Wpf;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;

namespace Eldeza.CommonValueObjects.Editors.Resolvers
{
    [EditorResolver]
    internal sealed class FilePathEditorResolver : IEditorResolver
    {
        /// <summary>
        /// Held for the resolver's lifetime and handed to every FilePathEditor it creates.
        /// </summary>
        private readonly IModalWindowService _windowService;

        public FilePathEditorResolver(IModalWindowService windowService)
        {
            Guard.ThrowIf.Argument.IsNull(windowService);
            _windowService = windowService;
        }

        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type);
            return type == typeof(FilePath);
        }

        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            return new FilePathEditor(_windowService);
        }

        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            // No window service is passed here, so read-only values can only be displayed as text.
            return new TextBlockEditor(new FilePathToStringConverter(), null);
        }
    }
}
