/*
 * Shows a modal dialog in which the user edits a property filter expression, and returns the
 * result in the caller's expression type. The initial expression is translated into an editor
 * form. That form is used to build a conditions view model and an expression view model and, with
 * a paragraph converter, a window, all inside a nested lifetime created for the call. If the
 * dialog is confirmed, the edited expression is translated back through the same translation
 * object. Otherwise the method returns default.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.ExpressionEditor.Visualization.View;
using Eldeza.ExpressionEditor.Visualization.ViewModel;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;
using Guard;

namespace Eldeza.ExpressionEditor.Visualization.Implementation;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class PropertyFilterExpressionProvider<TFilterExpression> : IPropertyFilterExpressionProvider<TFilterExpression>
    where TFilterExpression : Eldeza.ModelsRepository.DataProvider.IFilterExpression
{
    /// <summary>
    /// Parent lifetime; each dialog gets its own nested lifetime created from it.
    /// </summary>
    private readonly IAsyncLifetime _lifetime;
    private readonly IModalWindowService _windowService;
    private readonly IFactory<IPropertyData, IEnumerable<EditorPropertyFilterCondition>, ITemplateConfigurationTreeViewPropertyFilterItem, IPropertyFilterConditionsViewModel> _conditionsViewModelFactory;
    private readonly IFactory<EditorPropertyFilterExpression, IPropertyFilterConditionsViewModel, IPropertyFilterExpressionViewModel> _expressionViewModelFactory;
    private readonly IPropertyFilterTranslator<TFilterExpression> _filterTranslator;
    /// <summary>
    /// The same list of inline converters is handed to every window this provider opens.
    /// </summary>
    private readonly IReadOnlyList<IAtomicInlineDtoConverter> _atomicInlineSerializers;
    private readonly IFactory<IExpressionParagraphConverter<Substring.IEditorPropertyFilterExpressionSubstring>> _paragraphConverterFactory;

    public PropertyFilterExpressionProvider(
        IAsyncLifetime lifetime,
        IModalWindowService windowService,
        IReadOnlyList<IAtomicInlineDtoConverter> atomicInlineSerializers,
        IFactory<IExpressionParagraphConverter<Substring.IEditorPropertyFilterExpressionSubstring>> paragraphConverterFactory,
        IFactory<IPropertyData, IEnumerable<EditorPropertyFilterCondition>, ITemplateConfigurationTreeViewPropertyFilterItem, IPropertyFilterConditionsViewModel> conditionsViewModelFactory,
        IFactory<EditorPropertyFilterExpression, IPropertyFilterConditionsViewModel, IPropertyFilterExpressionViewModel> expressionViewModelFactory,
        IPropertyFilterTranslator<TFilterExpression> filterTranslator)
    {
        Guard.ThrowIf.Argument.IsNull(filterTranslator);
        Guard.ThrowIf.Argument.IsNull(paragraphConverterFactory);
        Guard.ThrowIf.Argument.IsNull(atomicInlineSerializers);
        Guard.ThrowIf.Argument.IsNull(expressionViewModelFactory);
        Guard.ThrowIf.Argument.IsNull(conditionsViewModelFactory);
        Guard.ThrowIf.Argument.IsNull(windowService);
        Guard.ThrowIf.Argument.IsNull(lifetime);

        _lifetime = lifetime;
        _windowService = windowService;
        _conditionsViewModelFactory = conditionsViewModelFactory;
        _expressionViewModelFactory = expressionViewModelFactory;
        _filterTranslator = filterTranslator;
        _atomicInlineSerializers = atomicInlineSerializers;
        _paragraphConverterFactory = paragraphConverterFactory;
    }

    /// <summary>
    /// Returns default when the dialog is not confirmed, which is null when TFilterExpression is a
    /// reference type; the null-forgiving operator only silences the nullable warning.
    /// </summary>
    public async Task<TFilterExpression> TryProvide(Window ownerWindow, IPropertyData propertyData, TFilterExpression initialExpression,
        ITemplateConfigurationTreeViewPropertyFilterItem selectedTreeItem)
    {
        Guard.ThrowIf.Argument.IsNull(selectedTreeItem);
        Guard.ThrowIf.Argument.IsNull(propertyData);
        Guard.ThrowIf.Argument.IsNull(initialExpression);
        
        // Objects the factories create with this lifetime belong to this one dialog and are
        // disposed when the await using block ends, after the result has been computed.
        IAsyncNestedLifetime toTranslationLifetime = _lifetime.CreateAsyncLifetime();
        await using (toTranslationLifetime.ConfigureAwait(false))
        {
            // The translated object carries both the editor form and TranslateBack, so the round
            // trip uses one matching pair of conversions.
            ITranslatedPropertyFilter<TFilterExpression> translatedExpression = _filterTranslator.Translate(initialExpression);
            IPropertyFilterConditionsViewModel conditionsViewModel = _conditionsViewModelFactory.Create(toTranslationLifetime, propertyData,
                translatedExpression.TranslatedExpression.Conditions.AsEnumerable(), selectedTreeItem);
            IExpressionParagraphConverter<Substring.IEditorPropertyFilterExpressionSubstring> paragraphConverter =
                _paragraphConverterFactory.Create(toTranslationLifetime);
            IPropertyFilterExpressionViewModel expressionViewModel = _expressionViewModelFactory.Create(toTranslationLifetime, translatedExpression.TranslatedExpression,
                conditionsViewModel);
            PropertyFilterExpressionWindow window
                = new(expressionViewModel, paragraphConverter, _atomicInlineSerializers);
            // The call blocks until the modal window closes; a null result, for example a window
            // closed without setting one, becomes false and is treated as a cancel.
            bool? dialogResult = _windowService.ShowDialogOnOwner(window, ownerWindow);
            // The view model's Expression is read after the window closes, so it holds the user's
            // edited state.
            TFilterExpression expression = dialogResult.GetValueOrDefault()
                ? translatedExpression.TranslateBack(expressionViewModel.Expression)
                : default;

            return expression!;
        }
    }
}
