/*
 * Context menu entry and command for editing the template of a 2D DWG view, tied together by the
 * command name ELDEZA_EDIT_2D_VIEW_TEMPLATE. The builder offers the entry only for a single
 * product instance representation whose product category hierarchy ends in the DWG view template
 * graphical layout category. The command checks the injected validator, loads the template
 * together with its family facade data through the repository commands client, and hands them to
 * the edit handler. The handler also receives the id of the selected volume product instance, or
 * Empty when there is none.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Editor.Basic.Events;
using Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling;
using Eldeza.RepositoryCommands.Client;
using Eldeza.CadContextMenu;
using Prisarix.CadInterop.Commands;
using Eldeza.CadPlatform;
using Guard;
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu.MenuCommandParameters;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.DwgViewLayoutTemplate.Visualization;
using System.Collections.Generic;
using Eldeza.CadPlatform.Tasks;
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.CadProjectDemo.Commands;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

namespace Eldeza.CadProjectDemo.Commands;

/// <summary>
/// The command name here must match the name in the MenuCommand yielded by the builder below for
/// the menu entry to reach this command.
/// </summary>
[ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_EDIT_2D_VIEW_TEMPLATE", typeof(EditViewTemplateCommandDescriptionProvider), ModalCadCommandType.Separate)]
internal sealed class EditViewTemplateCadCommand : IProjectDocumentCommand
{
    private readonly IEditDwgViewTemplateHandler _editDwgViewTemplateHandler;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentDwgViewTemplateProjectDocumentCommandExecutionValidator _validator;

    public EditViewTemplateCadCommand(IEditDwgViewTemplateHandler editDwgViewTemplateHandler, IConcurrentRepositoryCommandsClient commandsClient, IConcurrentDwgViewTemplateProjectDocumentCommandExecutionValidator validator)
    {
        Guard.ThrowIf.Argument.IsNull(validator);
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(editDwgViewTemplateHandler);

        _editDwgViewTemplateHandler = editDwgViewTemplateHandler;
        _commandsClient = commandsClient;
        _validator = validator;
    }

    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
    {
        return _validator.CanExecute(canExecuteParameters, out errorString);
    }

    public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(parameters);

        // The selection set is read before any await, so it reflects what was selected when the
        // command started.
        parameters.Document.SelectionSetManager.GetSelectionSet(out var selection);

        var selectedProductId = new ProductId(parameters.ProductDataEntry.Id);
        // ContinueOnCadThread is applied before the method goes on to print through the input
        // manager and open CAD objects.
        var viewDataCacheResult = await _commandsClient.ExecuteCommandAsync(new GetDwgViewTemplateWithFamilyFacadeDatasCommand(selectedProductId)).ContinueOnCadThread();

        // If the repository command yields no output, a failure message is printed and the handler
        // is never called.
        if (!viewDataCacheResult.TryGetOutput(out DwgViewTemplateWithFamilyFacadeDatas? templateDatas))
        {
            provider.CadEnvironment.InputManager.Print(Eldeza.DwgViewLayoutTemplate.Visualization.Resources.Strings.FailedToLoadViewTemplate);
            return;
        }

        // Only a selection of exactly one item is resolved; with zero or, say, two selected items
        // ProductInstanceId.Empty is passed instead.
        var selectedProductInstanceId = selection.Items.Count == 1 ? GetSelectedProductInstanceId(provider.CadEnvironment, selection.Ids.First()) : ProductInstanceId.Empty;
        await _editDwgViewTemplateHandler.ExecuteAsync(selectedProductId, templateDatas, selectedProductInstanceId).ContinueOnCadThread();
    }

    /// <summary>
    /// Returns Empty unless the selected object has a VolumeProductInstanceViewRepresentation;
    /// otherwise the representation id is converted to a product instance id.
    /// </summary>
    private ProductInstanceId GetSelectedProductInstanceId(CadEnvironment environment, ObjectId selectedId)
    {
        if (!ViewRepresentationProvider.TryGetViewRepresentation<VolumeProductInstanceViewRepresentation>(environment.OpenCadObjectService, selectedId, out var viewRepresentation))
        {
            return ProductInstanceId.Empty;
        }

        return viewRepresentation.Id.GetProductInstanceId();
    }
}

[MenuCommandBuilder]
internal sealed class EditViewTemplateCadCommandBuilder : CommandBuilderForTopLevelObjectsOnly
{
    public override string Name => nameof(EditViewTemplateCadCommandBuilder);

    /// <summary>
    /// Yields at most one menu command, and none when Support rejects the selection.
    /// </summary>
    protected override IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal(SelectedCadObjectsCollection objects)
    {
        if (Support(objects))
        {
            yield return new MenuCommand("ELDEZA_EDIT_2D_VIEW_TEMPLATE", Resources.Strings.EditTemplate);
        }
    }

    /// <summary>
    /// Each check returns false at the first failure: single representation, product fragment,
    /// product data with a category hierarchy, and finally the category match. The menu test uses
    /// ProductInstanceViewRepresentation, while the command separately looks for the volume type
    /// when it resolves the instance id.
    /// </summary>
    private bool Support(SelectedCadObjectsCollection objects)
    {
        if (!ViewRepresentationProvider.TryGetSingleViewRepresentation<ProductInstanceViewRepresentation>(objects.CadDbObjects, out var cadObject))
        {
            return false;
        }

        if (!cadObject.ProductInstanceExplorer.TryGetFragment<IProductOfProductInstance>(out var productOfProductInstance))
        {
            return false;
        }

        if (!TryGetProductHierarchy(productOfProductInstance, out var hierarchy))
        {
            return false;
        }

        // Only the bottom level of the hierarchy is compared, so the levels above it do not affect
        // the result.
        return hierarchy.BottomLevel().Equals(BuiltInCategories.DwgViewTemplateGraphicalLayout);
    }

    private bool TryGetProductHierarchy(IProductOfProductInstance productOfProductInstance, [MaybeNullWhen(false)] out CategoryHierarchy hierarchy)
    {
        // Setting hierarchy to null first ensures the out value is assigned on every failure path.
        // Because of the short-circuit &&, the category hierarchy is queried only after the
        // product data was found.
        hierarchy = null;
        return productOfProductInstance.ProductData.TryGetData(out var product) && product.CategoryHierarchy.TryGetData(out hierarchy);
    }
}
