/*
 * Supplies the editors for a property holding a single InstanceId. The editable editor is a combo
 * box whose items come from GetIdSuggestions, run against the property description, and one
 * InstanceIdStringConverter instance fills both converter slots. The read-only editor shows the
 * text from a fresh converter of the same type in a text block.
 */
using System;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Guard;

namespace Eldeza.RepositoryEditors
{
    [EditorResolver]
    internal sealed class InstanceIdEditorResolver : IEditorResolver
    {
        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            // Only the exact type matches. Lists of InstanceId are matched by
            // InstanceIdCollectionEditorResolver instead.
            return type == typeof(InstanceId);
        }


        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));

            var stringConverter = new InstanceIdStringConverter(propertyDescription);

            return new SourceComboBoxEditor<InstanceIdSuggestion>(
                propertyDescription,
                stringConverter,
                description => GetIdSuggestions(description),
                stringConverter);
        }


        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));

            return new TextBlockEditor(new InstanceIdStringConverter(propertyDescription));
        }


        /// <summary>
        /// Turns each range-valid suggestion into its bare InstanceId, boxed as object, so the
        /// combo's items are ids rather than suggestion objects.
        /// </summary>
        private static ConstantList<object> GetIdSuggestions(IPropertyDescription propertyDescription)
        {
            return propertyDescription
                .CastRangeValidValuesOrThrow<InstanceIdSuggestion>()
                .Select(s => (object)s.InstanceId)
                .ToConstantList();
        }
    }
}
