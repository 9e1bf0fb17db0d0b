/*
 * Builds the multi-select check-combo editor for properties whose list items are InstanceId
 * values. IsSupport chooses the property by item type, and both resolve methods go through
 * CreateEditor. The read-only variant only sets IsReadOnly on the result. CreateEditor reads the
 * description's Inverse flag once and passes that flag and the same Delimiter to both the value
 * converter and the text converter, so the checked items and the joined text describe one
 * selection.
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
    public sealed class InstanceIdCollectionEditorResolver : IEditorResolver
    {
        /// <summary>
        /// The editor and the text converter both use this separator, so the text that Convert
        /// joins is split on the same string by ConvertBack.
        /// </summary>
        private const string Delimiter = "; ";


        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            return ListUtilities.GetListItemType(type) == typeof(InstanceId);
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


        private static CheckComboBoxEditor<InstanceId> CreateEditor(IPropertyDescription propertyDescription)
        {
            var stringConverter = new InstanceIdStringConverter(propertyDescription);
            // A description without range valid values is treated as not inverse.
            var inverse = propertyDescription.RangeValidValues?.Inverse ?? false;
            var valueConverter = new InstanceIdsToValuesConverter(propertyDescription, inverse);
            var stringCollectionConverter = new InstanceIdsToStringConverter(propertyDescription, Delimiter, inverse);

            // The element factory casts each object to InstanceIdSuggestion, so the editor has to
            // pass suggestion objects. Any other type throws InvalidCastException.
            return new CheckComboBoxEditor<InstanceId>(
                propertyDescription,
                valueConverter,
                stringCollectionConverter,
                Delimiter,
                o => new CollectionElementValue(((InstanceIdSuggestion)o).InstanceId, stringConverter));
        }
    }
}
