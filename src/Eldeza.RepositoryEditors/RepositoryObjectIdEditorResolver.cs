/*
 * Supplies the editors for a property holding a single RepositoryObjectId. The editable editor is
 * a combo box that fills its items from GetRangeValidValues for the property description and uses
 * one RepositoryObjectIdStringConverter instance in both converter slots. The read-only editor
 * displays text from a new converter of the same type in a text block.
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
    internal sealed class RepositoryObjectIdEditorResolver : IEditorResolver
    {
        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            // Only the exact type matches. Lists of RepositoryObjectId are matched by
            // RepositoryObjectIdCollectionEditorResolver.
            return type == typeof(RepositoryObjectId);
        }


        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));

            var stringConverter = new RepositoryObjectIdStringConverter(propertyDescription);

            return new SourceComboBoxEditor<RepositoryObjectIdSuggestion>(
                propertyDescription,
                stringConverter,
                description => GetRangeValidValues(description),
                stringConverter);
        }


        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));

            return new TextBlockEditor(new RepositoryObjectIdStringConverter(propertyDescription));
        }


        /// <summary>
        /// Projects each range-valid suggestion to its RepositoryObjectId and types the list as
        /// object, so the combo holds ids rather than suggestion objects.
        /// </summary>
        private static ConstantList<object> GetRangeValidValues(IPropertyDescription propertyDescription)
        {
            return propertyDescription
                .CastRangeValidValuesOrThrow<RepositoryObjectIdSuggestion>()
                .Select(s => s.RepositoryObjectId)
                .ToConstantList<object>();
        }
    }
}
