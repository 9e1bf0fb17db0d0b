/*
 * Opens the modal export mask editor for a mapping tree item and reports what the user chose.
 * TryProvide builds the editor context from the tree item and resolves the type schema and view
 * model inside a short-lived nested lifetime. It assembles an IfcMaskWindow from factory-made
 * converters, serializers and function lists plus fixed localized captions, then shows it over the
 * owner window. The factories are held from construction, and each call creates its own set of
 * editor objects from them.
 */
using System.Collections.Generic;
using System.Windows;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.CustomFunctions.UI;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.Functional;
using Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;
using Prisarix.Common.Guard;
namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export;
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class IfcExportMaskProvider : IIfcExportMaskProvider {
	private readonly ILifetime _lifetime;

	private readonly IFactory<IfcExportMaskEditorDescriptor, IIfcExportMaskEditorViewModel> _exportMaskEditorViewModelFactory;

	private readonly IFactory<IExpressionParagraphConverter<IIfcMaskSubstring>> _paragraphConverterFactory;

	private readonly IFactory<IConcurrentFunctionsViewModel> _functionsViewModelFactory;

	private readonly IModalWindowService _windowService;

	private readonly IFactory<IReadOnlyList<IAtomicInlineDtoConverter>> _serializersFactory;

	private readonly IFactory<IConcurrentTypeDefinitionSchema> _typeDefinitionSchemaFactory;

	public IfcExportMaskProvider(ILifetime lifetime, IFactory<IfcExportMaskEditorDescriptor, IIfcExportMaskEditorViewModel> exportMaskEditorViewModelFactory, IFactory<IExpressionParagraphConverter<IIfcMaskSubstring>> paragraphConverterFactory, IFactory<IConcurrentFunctionsViewModel> functionsViewModelFactory, IModalWindowService windowService, IFactory<IReadOnlyList<IAtomicInlineDtoConverter>> serializersFactory, IFactory<IConcurrentTypeDefinitionSchema> typeDefinitionSchemaFactory) {
		typeDefinitionSchemaFactory.ThrowIfNull("typeDefinitionSchemaFactory");
		serializersFactory.ThrowIfNull("serializersFactory");
		lifetime.ThrowIfNull("lifetime");
		exportMaskEditorViewModelFactory.ThrowIfNull("exportMaskEditorViewModelFactory");
		paragraphConverterFactory.ThrowIfNull("paragraphConverterFactory");
		functionsViewModelFactory.ThrowIfNull("functionsViewModelFactory");
		windowService.ThrowIfNull("windowService");
		_typeDefinitionSchemaFactory = typeDefinitionSchemaFactory;
		_serializersFactory = serializersFactory;
		_lifetime = lifetime;
		_exportMaskEditorViewModelFactory = exportMaskEditorViewModelFactory;
		_paragraphConverterFactory = paragraphConverterFactory;
		_functionsViewModelFactory = functionsViewModelFactory;
		_windowService = windowService;
	}

	/// <summary>
	/// Returns true only when the user confirms a valid mask; mask is set on both paths, so callers
	/// can always read it.
	/// </summary>
	public bool TryProvide(Window ownerWindow, IIfcMappingProfilePropertyTranslationRuleTreeItem treeItem, out IfcExportMaskOfTreeItem mask) {
		treeItem.ThrowIfNull("treeItem");
		IfcExportMaskEditorContext editorContext = treeItem.CreateExportMaskEditorContext();
		using INestedLifetime lifetime = _lifetime.CreateLifetime();
		IConcurrentTypeDefinitionSchema schema = _typeDefinitionSchemaFactory.Create(lifetime);
		// Source and result types may be null here; the view model then reports the
		// invalid-dependency error instead of failing at this point.
		IfcExportMaskEditorDescriptor descriptor = new IfcExportMaskEditorDescriptor(editorContext, GetTypeDefinition(schema, editorContext.SourceTypeDefinitionId), GetTypeDefinition(schema, editorContext.ResultTypeDefinitionId));
		IIfcExportMaskEditorViewModel viewModel = _exportMaskEditorViewModelFactory.Create(lifetime, descriptor);
		IfcMaskWindowPresentation presentation = new IfcMaskWindowPresentation(Strings.IfcExportMaskEditorTitle, Strings.IfcExportMaskDependencies, Eldeza.ExpressionEditor.Visualization.Resources.Strings.ComputationFormula, Strings.IfcMaskDefaultValueWatermark, Strings.AddIfcExportMaskDependency, Strings.RemoveIfcExportMaskDependency);
		IfcMaskWindow window = new IfcMaskWindow(viewModel, _paragraphConverterFactory.Create(lifetime), _serializersFactory.Create(lifetime), _functionsViewModelFactory.Create(lifetime), viewModel.Dependencies.AsEnumerable(), new IfcMaskStateProvider(viewModel), presentation);
		// The dialog result is a nullable bool, so comparing with true treats both false and null
		// as cancel; a confirmed but invalid mask is also discarded.
		if (_windowService.ShowDialogOnOwner(window, ownerWindow) == true && viewModel.IsMaskValid) {
			mask = new IfcExportMaskOfTreeItem(viewModel.CurrentMask, treeItem);
			return true;
		}
		// On cancel or an invalid mask, the tree item's original mask is returned unchanged,
		// paired with false.
		mask = new IfcExportMaskOfTreeItem(editorContext.Mask, treeItem);
		return false;
	}

	/// <summary>
	/// Turns the schema's try-pattern lookup into a nullable result for the descriptor.
	/// </summary>
	private static ITypeDefinition? GetTypeDefinition(IConcurrentTypeDefinitionSchema schema, TypeDefinitionId typeId) {
		if (!schema.TryGetTypeDefinition(typeId, out var typeDefinition)) {
			return null;
		}
		return typeDefinition;
	}
}
