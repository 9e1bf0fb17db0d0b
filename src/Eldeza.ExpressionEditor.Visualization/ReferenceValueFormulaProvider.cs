/*
 * Opens a modal formula window for a tree item and returns the edited formula. TryProvide first
 * builds a family filter from the closest filter item in the tree, then reads the tree item's
 * property data; without that data, no window is shown. Otherwise it creates a child lifetime, a
 * view model inside it and the window, and shows the window modally. On confirmation it copies the
 * view model's current formula into a copy of the input record. Every failure path returns a copy
 * with ReferenceValueFormula.Empty and the original tree item.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ExpressionEditor.Visualization.View;
using Eldeza.ExpressionEditor.Visualization.ViewModel;
using Eldeza.FamiliesExplorer;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Eldeza.ExpressionEditor.Visualization
{
    /// <summary>
    /// Провайдер формул для работы с окном формул
    /// </summary>
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class ReferenceValueFormulaProvider : IReferenceValueFormulaProvider
    {
        /// <summary>
        /// Dependencies fixed at construction; _lifetime supplies a separate child scope for each
        /// dialog.
        /// </summary>
        private readonly IModalWindowService _windowService;
        private readonly ILifetime _lifetime;
        private readonly IFactory<ReferenceValueFormulaViewModelInitialData, IReferenceValueFormulaViewModel> _viewModelFactory;
        private readonly IExpressionParagraphConverter<IReferenceValueFormulaSubstring> _expressionParagraphConverter;
        private readonly IReadOnlyList<IAtomicInlineDtoConverter> _serializers;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ReferenceValueFormulaProvider(IModalWindowService windowService, ILifetime lifetime, IFactory<ReferenceValueFormulaViewModelInitialData, IReferenceValueFormulaViewModel> viewModelFactory, IExpressionParagraphConverter<IReferenceValueFormulaSubstring> expressionParagraphConverter, IReadOnlyList<IAtomicInlineDtoConverter> serializers)
        {
            Guard.ThrowIf.Argument.IsNull(serializers);
            Guard.ThrowIf.Argument.IsNull(expressionParagraphConverter);
            Guard.ThrowIf.Argument.IsNull(viewModelFactory);
            Guard.ThrowIf.Argument.IsNull(lifetime);
            Guard.ThrowIf.Argument.IsNull(windowService);

            _windowService = windowService;
            _lifetime = lifetime;
            _viewModelFactory = viewModelFactory;
            _expressionParagraphConverter = expressionParagraphConverter;
            _serializers = serializers;
        }

        /// <inheritdoc/>
        public bool TryProvide(Window ownerWindow, ReferenceValueFormulaOfTreeItem initialFormula, [MaybeNullWhen(false)] out ReferenceValueFormulaOfTreeItem formula)
        {
            Guard.ThrowIf.Argument.IsNull(initialFormula);

            // Runs before the property data check, so a tree item with no filter item above it
            // throws even when it has no property data.
            var familyFilter = GetFamilyFilter(initialFormula.TreeItem);
            if (!initialFormula.TreeItem.TryGetPropertyData(out var propertyData))
            {
                // On failure the out value is still a usable record: the same TreeItem with an
                // empty formula.
                formula = initialFormula with { Formula = ReferenceValueFormula.Empty };
                return false;
            }

            // The window receives the starting formula, the property's value type and the allowed
            // families.
            var initialData = new ReferenceValueFormulaViewModelInitialData(initialFormula.Formula, propertyData.Type.ValueType, familyFilter);

            // The child lifetime is disposed when the method returns, after the dialog has closed
            // and CurrentFormula has been read.
            using var scope = _lifetime.CreateLifetime();
            var viewModel = _viewModelFactory.Create(scope, initialData);
            var view = new ReferenceValueFormulaWindow(viewModel, _expressionParagraphConverter, _serializers);
            // ShowDialogOnOwner returns a nullable bool; null counts as false, so only an explicit
            // true accepts the edit.
            if (_windowService.ShowDialogOnOwner(view, ownerWindow) ?? false)
            {
                // The with expression copies the record and replaces only Formula, keeping
                // TreeItem.
                formula = initialFormula with { Formula = viewModel.CurrentFormula };
                return true;
            }

            formula = initialFormula with { Formula = ReferenceValueFormula.Empty };
            return false;
        }

        private IFamilyAllowabilityFilter GetFamilyFilter(ITemplateConfigurationTreeViewItem treeItem)
        {
            // Throws when neither the item nor any of its ancestors is a filter item.
            var filter = treeItem.GetSelfOrClosestParentOrThrow<ITemplateConfigurationTreeViewFilterItem>();
            var filterBuilder = new FamilyAllowabilityFilter.Builder();

            // Each family id that the filter selects for the ReferenceValueFormulaProvider
            // condition is added to the allowability filter.
            foreach (var id in filter.SelectFamiliesByCondition(FilterByFamilyCondition.ReferenceValueFormulaProvider))
            {
                filterBuilder.AddFamily(id);
            }

            return filterBuilder.MoveToFilter();
        }
    }
}
