/*
 * Opens the import mask editor as a modal dialog for a translation-rule tree item and returns the
 * resulting mask. TryProvide first builds the editor context from the tree item. Inside a nested
 * lifetime it then creates the view model, the paragraph converter, the inline serializers and the
 * functions view model. Finally it shows an IfcImportMaskWindow on the given owner. The edited
 * mask is returned with true only if the dialog is confirmed and the view model reports the mask
 * valid; otherwise the original mask is returned with false.
 */
using System.Collections.Generic;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.CustomFunctions.UI;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.IfcMapping.Visualization.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing
{
    /// <summary>
    /// Реализует <see cref="IIfcImportMaskProvider"/> для предоставления экземпляра маски.
    /// </summary>
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class IfcImportMaskProvider : IIfcImportMaskProvider
    {
        private readonly ILifetime _lifetime;
        private readonly IFactory<IfcImportMaskEditorContext, IIfcImportMaskEditorViewModel>
                            _viewModelFactory;
        private readonly IFactory<IExpressionParagraphConverter<IIfcImportMaskSubstring>>
                                      _paragraphConverterFactory;
        private readonly IFactory<IConcurrentFunctionsViewModel>
                                     _functionsViewModelFactory;
        private readonly IModalWindowService _windowService;
        private readonly IFactory<IReadOnlyList<Xceed.Wpf.Toolkit.TextBoxWithAtomics.IAtomicInlineDtoConverter>>
                            _serializersFactory;

        public IfcImportMaskProvider(
                   ILifetime lifetime,
                   IFactory<IfcImportMaskEditorContext, IIfcImportMaskEditorViewModel> viewModelFactory,
                   IFactory<IExpressionParagraphConverter<IIfcImportMaskSubstring>> paragraphConverterFactory,
                   IFactory<IConcurrentFunctionsViewModel> functionsViewModelFactory,
                   IModalWindowService windowService,
                   IFactory<IReadOnlyList<Xceed.Wpf.Toolkit.TextBoxWithAtomics.IAtomicInlineDtoConverter>> serializersFactory)
        {
            Guard.ThrowIf.Argument.IsNull(serializersFactory, nameof(serializersFactory));

            Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
            Guard.ThrowIf.Argument.IsNull(viewModelFactory, nameof(viewModelFactory));
            Guard.ThrowIf.Argument.IsNull(paragraphConverterFactory, nameof(paragraphConverterFactory));
            Guard.ThrowIf.Argument.IsNull(functionsViewModelFactory, nameof(functionsViewModelFactory));
            Guard.ThrowIf.Argument.IsNull(windowService, nameof(windowService));

            _serializersFactory = serializersFactory;
            _lifetime = lifetime;
            _viewModelFactory = viewModelFactory;
            _paragraphConverterFactory = paragraphConverterFactory;
            _functionsViewModelFactory = functionsViewModelFactory;
            _windowService = windowService;
        }

        /// <inheritdoc/>
        public bool TryProvide(
                   System.Windows.Window ownerWindow,
                   IIfcMappingProfilePropertyTranslationRuleTreeItem treeItem,
                   out IfcImportMaskOfTreeItem mask)
        {
            Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

            // The context is created before the nested lifetime starts. That lifetime is disposed
            // when the method exits, after the finally block has closed the window.
            IfcImportMaskEditorContext context = treeItem.CreateImportMaskEditorContext();
            using INestedLifetime nestedLifetime = _lifetime.CreateLifetime();

            // All objects for this dialog are created in the same nested lifetime, so they are
            // tied to that scope and end with it.
            IIfcImportMaskEditorViewModel viewModel =
                                               _viewModelFactory.Create(nestedLifetime, context);
            var window = new IfcImportMaskWindow(
                viewModel,
                _paragraphConverterFactory.Create(nestedLifetime),
                _serializersFactory.Create(nestedLifetime),
                _functionsViewModelFactory.Create(nestedLifetime));
            try
            {
                // Comparing with true treats any other dialog result as a cancel. A confirmed
                // dialog whose mask was never checked or failed its check also falls through to
                // the original mask.
                if (_windowService.ShowDialogOnOwner(window, ownerWindow) == true &&
                    viewModel.IsMaskValid)
                {
                    mask = new IfcImportMaskOfTreeItem(viewModel.CurrentMask, treeItem);
                    return true;
                }

                // On failure the out value still holds a usable mask, the unchanged one from the
                // context, paired with the same tree item.
                mask = new IfcImportMaskOfTreeItem(context.Mask, treeItem);
                return false;
            }
            finally
            {
                // The window is closed even if showing it throws, and before the nested lifetime
                // is disposed.
                window.Close();
            }
        }
    }
}
