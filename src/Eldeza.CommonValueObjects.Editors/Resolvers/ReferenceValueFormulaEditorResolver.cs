/*
 * Resolves property-grid editors for ReferenceValueFormulaOfTreeItem values. The three
 * dependencies checked in the constructor are kept for the editable ReferenceValueFormulaEditor,
 * and a new editor is built on each ResolveEditor call. The read-only path uses none of them and
 * returns a plain TextBlockEditor built without a converter.
 */
using System;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;

namespace Eldeza.CommonValueObjects.Editors.Resolvers
{
    [EditorResolver]
    internal sealed class ReferenceValueFormulaEditorResolver : IEditorResolver
    {
        private readonly IReferenceValueFormulaProvider _provider;
        private readonly IConcurrentReferenceValueFormulaRepresentationConverter _referenceValueFormulaRepresentationConverter;
        private readonly IConcurrentActualFamilyFacadesDataProvider _actualFamilyFacadesDataProvider;

        /// <summary>
        /// Each argument is checked through Guard, which throws on null before any field is set, so
        /// construction fails rather than leaving a dependency missing.
        /// </summary>
        public ReferenceValueFormulaEditorResolver(
            IReferenceValueFormulaProvider provider,
            IConcurrentReferenceValueFormulaRepresentationConverter referenceValueFormulaRepresentationConverter,
            IConcurrentActualFamilyFacadesDataProvider actualFamilyFacadesDataProvider)
        {
            Guard.ThrowIf.Argument.IsNull(actualFamilyFacadesDataProvider, nameof(actualFamilyFacadesDataProvider));
            Guard.ThrowIf.Argument.IsNull(referenceValueFormulaRepresentationConverter,
                nameof(referenceValueFormulaRepresentationConverter));
            Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
            _provider = provider;
            _referenceValueFormulaRepresentationConverter = referenceValueFormulaRepresentationConverter;
            _actualFamilyFacadesDataProvider = actualFamilyFacadesDataProvider;
        }

        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            // Uses exact type equality; neither Resolve method checks the type again.
            return type == typeof(ReferenceValueFormulaOfTreeItem);
        }

        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            // The same dependency instances go to every editor this resolver creates; only the
            // editor object is new.
            return new ReferenceValueFormulaEditor(_provider, _referenceValueFormulaRepresentationConverter, _actualFamilyFacadesDataProvider);
        }

        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            return new TextBlockEditor();
        }
    }
}
