/*
 * Shows the IFC import parameters dialog for an extracted model and returns the user's choices.
 * The dialog lists one entry per distinct IFC class found among the model's object instances. It
 * also offers the mapping profiles that support the model's IFC version, sorted by name, and the
 * caller's excluded types and profile id preset its state. Parameters come back only when the
 * dialog is confirmed and a mapping profile is chosen.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.ImportToProject.Visualization;
using Eldeza.IfcImport.Primitives;
using Eldeza.Import.Commands;
using Eldeza.ModelsRepository.DataCache;

using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcImportParametersSelector : IIfcImportParametersSelector
{
    private readonly IModalWindowService _modalWindowService;
    private readonly IConcurrentClientRepository _clientRepository;

    public IfcImportParametersSelector(
        IModalWindowService modalWindowService,
        IConcurrentClientRepository clientRepository)
    {
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(clientRepository);

        _modalWindowService = modalWindowService;
        _clientRepository = clientRepository;
    }

    /// <inheritdoc />
    public bool TrySelectParameters(
        IfcProjectDataTransferObject ifcModelDto,
        ConstantSet<string> initialExcludedTypes,
        Functional.Optional<ModelsRepository.DataProvider.ProductId> initialMappingProfileId,
        [MaybeNullWhen(false)]
        out IfcImportParameters importParameters)
    {
        Guard.ThrowIf.Argument.IsNull(ifcModelDto);
        // initialExcludedTypes is a struct, so it is checked for being initialized rather than for
        // null.
        Guard.ThrowIf.Argument.IsStructNotInitialized(initialExcludedTypes.IsValid);

        // Instances that share a class give one entry: classes Wall, Wall and Door give two
        // descriptions, Wall and Door, each with no categories.
        var viewModel = new IfcImportParametersViewModel(
            ifcModelDto
                .ObjectInstances
                .Select(instance => instance.IfcObjectClass.Name)
                .Distinct()
                .Select(typeName =>
                    new ImportedObjectDescription(typeName, categories: null))
                .ToConstantList(),
            GetOrderedMappingProfiles(ifcModelDto.IfcVersion),
            initialExcludedTypes,
            initialMappingProfileId);

        var dialogResult = _modalWindowService.ShowDialogOnOwner(new IfcImportParametersWindow(viewModel));

        // The dialog result is nullable, so a window closed with false or null ends in false with
        // null parameters. A confirmed dialog with IsMappingProfileMissing set also ends that way.
        if (dialogResult != true || viewModel.IsMappingProfileMissing)
        {
            importParameters = null;

            return false;
        }

        importParameters = viewModel.GetImportParameters();

        return true;
    }

    /// <summary>
    /// A profile is kept only if its supported versions contain the model's schema version. The
    /// kept profiles are then ordered by natural, case-insensitive name, so Profile 2 sorts before
    /// Profile 10.
    /// </summary>
    private ConstantList<ProductInfo> GetOrderedMappingProfiles(ModelsRepository.DataProvider.IfcVersion schemaVersion)
        => _clientRepository
            .GetProductsWithIfcMappingProfileData()
            .Products
            .AsEnumerable()
            .Where(profile => profile.SupportedVersions.Contains(schemaVersion))
            .SortByProductName()
            .Select(profile => new ProductInfo(profile.ProductId, profile.ProductName))
            .ToConstantList();
}
