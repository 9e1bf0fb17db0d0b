/*
 * Builds the multi-select check-combo editor for properties whose list items are
 * RepositoryObjectId values. IsSupport matches on item type, and both resolve methods delegate to
 * CreateEditor, with the read-only path only setting IsReadOnly afterwards. CreateEditor reads the
 * Inverse flag once and hands it, together with the shared Delimiter, to both the value converter
 * and the text converter, so the checked items and the joined text stay consistent.
 */
using System;
using Eldeza.CommonValueObjects.Editors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.Core.Utilities;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Guard;

namespace Eldeza.RepositoryEditors
{
    [EditorResolver]
    public sealed class RepositoryObjectIdCollectionEditorResolver : IEditorResolver
    {
        /// <summary>
        /// The same separator goes to the editor and to the text converter, so joined text splits
        /// back into the same pieces.
        /// </summary>
        private const string Delimiter = "; ";


        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            return ListUtilities.GetListItemType(type) == typeof(RepositoryObjectId);
        }


        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));

            return CreateEditor(propertyDescription);
        }


        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));

            var editor = CreateEditor(propertyDescription);

            editor.IsReadOnly = true;

            return editor;
        }


        private static CheckComboBoxEditor<RepositoryObjectId> CreateEditor(IPropertyDescription propertyDescription)
        {
            var stringConverter = new RepositoryObjectIdStringConverter(propertyDescription);
            // Missing range valid values mean the editor is not inverse.
            var inverse = propertyDescription.RangeValidValues?.Inverse ?? false;
            var valueConverter = new RepositoryObjectIdsToValuesConverter(propertyDescription, inverse);
            var stringCollectionConverter = new RepositoryObjectIdsToStringConverter(propertyDescription, Delimiter, inverse);

            // The element factory casts its argument to RepositoryObjectIdSuggestion, so the
            // editor has to supply suggestion objects. Any other type throws InvalidCastException.
            return new CheckComboBoxEditor<RepositoryObjectId>(
                propertyDescription,
                valueConverter,
                stringCollectionConverter,
                Delimiter,
                o => new CollectionElementValue(((RepositoryObjectIdSuggestion)o).RepositoryObjectId, stringConverter));
        }
    }
}
