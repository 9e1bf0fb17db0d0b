/*
 * Serves as the base for resolvers that edit PropertyFilterData<TFilterExpression> values. A
 * derived class supplies CreateTypeEditor, while this class matches the type and keeps the
 * provider. It creates one filter-expression converter from the factory on the first Resolve call
 * of either kind and reuses it afterwards, both for the editable editor and for the read-only
 * TextBlockEditor.
 */
using System;
using Eldeza.Container;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;

namespace Eldeza.CommonValueObjects.Editors.Resolvers
{
    internal abstract class PropertyFilterExpressionEditorResolverBase<TFilterExpression> : IEditorResolver
        where TFilterExpression : IFilterExpression
    {
        private readonly ILifetime _lifetime;
        private readonly IPropertyFilterExpressionProvider<TFilterExpression> _provider;
        private readonly IFactory<IPropertyFilterExpressionConverter> _expressionConverterFactory;
        /// <summary>
        /// Null until the first ResolveEditor or ResolveReadOnlyEditor call; it is then set once
        /// from the factory with _lifetime and shared by every editor this instance returns.
        /// </summary>
        private IPropertyFilterExpressionConverter _converter;

        protected PropertyFilterExpressionEditorResolverBase(ILifetime lifetime,
            IPropertyFilterExpressionProvider<TFilterExpression> provider,
            IFactory<IPropertyFilterExpressionConverter> expressionConverterFactory)
        {
            Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
            Guard.ThrowIf.Argument.IsNull(expressionConverterFactory, nameof(expressionConverterFactory));
            Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
            _provider = provider;
            _expressionConverterFactory = expressionConverterFactory;
            _lifetime = lifetime;
        }

        public bool IsSupport(System.Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            // Matches the closed generic type exactly, so PropertyFilterData of another expression
            // type returns false.
            return type == typeof(PropertyFilterData<TFilterExpression>);
        }

        /// <summary>
        /// Called on each ResolveEditor with the stored provider and the converter, which has
        /// already been created by that point and so is not null.
        /// </summary>
        protected abstract ITypeEditor CreateTypeEditor(
            IPropertyFilterExpressionProvider<TFilterExpression> expressionProvider,
            IPropertyFilterExpressionConverter expressionConverter);

        public ITypeEditor ResolveEditor(System.Type type, IPropertyDescription propertyDescription)
        {
            if (_converter == null)
            {
                _converter = _expressionConverterFactory.Create(_lifetime);
            }

            return CreateTypeEditor(_provider, _converter);
        }

        public ITypeEditor ResolveReadOnlyEditor(System.Type type, IPropertyDescription propertyDescription)
        {
            if (_converter == null)
            {
                _converter = _expressionConverterFactory.Create(_lifetime);
            }

            return new TextBlockEditor(_converter);
        }
    }
}
