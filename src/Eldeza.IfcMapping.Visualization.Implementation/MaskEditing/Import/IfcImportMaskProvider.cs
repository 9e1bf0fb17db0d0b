/*
 * Opens a modal editor for a tree item's import mask and reports whether the user produced a new
 * valid mask. TryProvide builds an editor context from the tree item and creates a nested lifetime
 * from the injected one. Within that lifetime it resolves the editor view model, paragraph
 * converter, converter list and functions view model for an IfcMaskWindow. If the dialog is
 * confirmed and the mask is valid, it returns the edited mask and true; otherwise it returns the
 * context's original mask and false. The finally block closes the window before the nested
 * lifetime is disposed, both on return and on exception.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.CustomFunctions.UI;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;
using Prisarix.Common.Guard;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class IfcImportMaskProvider : IIfcImportMaskProvider
{
    /// <summary>
    /// This lifetime is the parent of a short-lived child lifetime that each TryProvide call
    /// creates.
    /// </summary>
    private readonly ILifetime _lifetime;
    private readonly IFactory<IfcImportMaskEditorContext, IIfcImportMaskEditorViewModel> _importMaskEditorViewModelFactory;
    private readonly IFactory<IExpressionParagraphConverter<IIfcMaskSubstring>> _paragraphConverterFactory;
    private readonly IFactory<IConcurrentFunctionsViewModel> _functionsViewModelFactory;
    private readonly IModalWindowService _windowService;
    private readonly IFactory<IReadOnlyList<IAtomicInlineDtoConverter>> _serializersFactory;

    public IfcImportMaskProvider(
        ILifetime lifetime,
        IFactory<IfcImportMaskEditorContext, IIfcImportMaskEditorViewModel> importMaskEditorViewModelFactory,
        IFactory<IExpressionParagraphConverter<IIfcMaskSubstring>> paragraphConverterFactory,
        IFactory<IConcurrentFunctionsViewModel> functionsViewModelFactory,
        IModalWindowService windowService,
        IFactory<IReadOnlyList<IAtomicInlineDtoConverter>> serializersFactory)
    {
        Guard.ThrowIf.Argument.IsNull(serializersFactory, "serializersFactory");
        Guard.ThrowIf.Argument.IsNull(lifetime, "lifetime");
        Guard.ThrowIf.Argument.IsNull(importMaskEditorViewModelFactory, "importMaskEditorViewModelFactory");
        Guard.ThrowIf.Argument.IsNull(paragraphConverterFactory, "paragraphConverterFactory");
        Guard.ThrowIf.Argument.IsNull(functionsViewModelFactory, "functionsViewModelFactory");
        Guard.ThrowIf.Argument.IsNull(windowService, "windowService");
        _serializersFactory = serializersFactory;
        _lifetime = lifetime;
        _importMaskEditorViewModelFactory = importMaskEditorViewModelFactory;
        _paragraphConverterFactory = paragraphConverterFactory;
        _functionsViewModelFactory = functionsViewModelFactory;
        _windowService = windowService;
    }

    public bool TryProvide(
        Window ownerWindow,
        IIfcMappingProfilePropertyTranslationRuleTreeItem treeItem,
        out IfcImportMaskOfTreeItem mask)
    {
        Guard.ThrowIf.Argument.IsNull(treeItem, "treeItem");

        var factoryContext = treeItem.CreateImportMaskEditorContext();
        // Every per-call object below is created in this lifetime, which is disposed when the
        // method exits, after the finally block has closed the window.
        using var nestedLifetime = _lifetime.CreateLifetime();
        var viewModel = _importMaskEditorViewModelFactory.Create(nestedLifetime, factoryContext);
        var presentation = new IfcMaskWindowPresentation(
            Strings.IfcImportMaskEditorTitle,
            Strings.IfcImportMaskDependencies,
            Eldeza.ExpressionEditor.Visualization.Resources.Strings.ComputationFormula,
            Strings.IfcMaskDefaultValueWatermark,
            Strings.AddIfcImportMaskDependency,
            Strings.RemoveIfcImportMaskDependency);

        // The dependency list passed here is the view model's own Dependencies collection, so the
        // window and the view model see the same entries.
        var window = new IfcMaskWindow(
            viewModel,
            _paragraphConverterFactory.Create(nestedLifetime),
            _serializersFactory.Create(nestedLifetime),
            _functionsViewModelFactory.Create(nestedLifetime),
            viewModel.Dependencies.AsEnumerable(),
            new IfcMaskStateProvider(viewModel),
            presentation);
        try
        {
            // Both conditions are required, so a confirmed dialog whose mask is invalid falls
            // through to the unchanged mask.
            if (_windowService.ShowDialogOnOwner(window, ownerWindow) == true && viewModel.IsMaskValid)
            {
                mask = new IfcImportMaskOfTreeItem(viewModel.CurrentMask, treeItem);
                return true;
            }

            // On cancel or an invalid edit, the caller still receives a mask object, built from
            // the mask held in the context before editing.
            mask = new IfcImportMaskOfTreeItem(factoryContext.Mask!, treeItem);

            return false;
        }
        finally
        {
            // Closing in finally releases the window even when showing the dialog or building the
            // result throws.
            window.Close();
        }
    }
}
