/*
 * Inserts a graphical layout instance into a destination product and then records that instance in
 * the product's view-template data. TryGetInsertedProduct resolves the layout product for the
 * command's layout kind, and FormatInsertionError wraps any failure in a layout-specific message.
 * After insertion, OnInstanceInserted copies the command's transformation onto the instance and
 * adds a matcher family that carries the instance id, its name and the next serial number. It then
 * builds a filter tree under that matcher: one instance filter, a family filter for each
 * obligatory or forbidden facade of the layout kind, and a property filter for each property of
 * every obligatory family. Every new family is added to the destination product.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.Editor.Basic.Events.InsertProductInstance;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;

namespace Eldeza.Editor.Basic.Reactors.InsertProductInstance;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentInsertGraphicalLayoutInstanceCommandHandler
    : ConcurrentInsertProductInstanceCommandHandlerBase<InsertGraphicalLayoutInstanceCommand>
{
    private readonly IConcurrentGraphicalLayoutConstraintsProvider _constraintsProvider;
    private readonly IConcurrentFamilyFacadeSchema _facadeSchema;
    private readonly IConcurrentGraphicalLayoutProductProvider _graphicalLayoutProductProvider;

    public ConcurrentInsertGraphicalLayoutInstanceCommandHandler(
        IConcurrentRepository repository,
        IProductInstanceInserter productInstanceInserter,
        IConcurrentGraphicalLayoutConstraintsProvider constraintsProvider,
        IConcurrentFamilyFacadeSchema facadeSchema,
        IConcurrentGraphicalLayoutProductProvider graphicalLayoutProductProvider)
        : base(repository, productInstanceInserter, TransactionDescription.InsertGraphicalLayout)
    {
        Guard.ThrowIf.Argument.IsNull(graphicalLayoutProductProvider);
        Guard.ThrowIf.Argument.IsNull(facadeSchema);
        Guard.ThrowIf.Argument.IsNull(constraintsProvider);
        Guard.ThrowIf.Argument.IsNull(productInstanceInserter);
        Guard.ThrowIf.Argument.IsNull(repository);
        _constraintsProvider = constraintsProvider;
        _facadeSchema = facadeSchema;
        _graphicalLayoutProductProvider = graphicalLayoutProductProvider;
    }

    /// <summary>
    /// The product is found through the layout provider by command.LayoutKind. The lookup uses a
    /// cloning access taken from the write access, not the write access itself. On a miss, product
    /// is set to null and the error is the cannot-access-layout message.
    /// </summary>
    protected override bool TryGetInsertedProduct(
        RepositoryWriteAccess writeAccess,
        InsertGraphicalLayoutInstanceCommand command,
        [MaybeNullWhen(false)] out IProduct product,
        [MaybeNullWhen(true)] out string errorMessage)
    {
        Guard.ThrowIf.Argument.IsNull(command);
        if (_graphicalLayoutProductProvider.TryGetGraphicalLayout(command.LayoutKind,
                writeAccess.GetCloningRepositoryAccess(), out product))
        {
            errorMessage = null;
            return true;
        }

        product = null;
        errorMessage = Strings.CannotAccessGraphicalLayout;
        return false;
    }

    /// <summary>
    /// Only wraps the base's error text. The description must not be null.
    /// </summary>
    protected override string FormatInsertionError(string errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(errorDescription);
        return Strings.CannotInsertGraphicalLayout(errorDescription);
    }

    protected override void OnInstanceInserted(
        InsertGraphicalLayoutInstanceCommand command,
        IProduct destinationProduct,
        IProductInstance productInstance,
        IProductView productView)
    {
        Guard.ThrowIf.Argument.IsNull(command);
        Guard.ThrowIf.Argument.IsNull(productInstance);
        Guard.ThrowIf.Argument.IsNull(destinationProduct);

        // The command's transformation is stored on the instance exactly as given, with no height
        // adjustment.
        var spaceGraphicModel = productInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>();
        spaceGraphicModel.EditableFacade().SetProperty(m => m.Transformation, command.Transformation);

        // The serial number is read before the new matcher is added below, so the matcher being
        // created does not count toward the maximum.
        var serialNumber = GetNextSerialNumber(destinationProduct);

        var instanceName = productInstance
            .GetPredefinedFamilyOrThrow<IProductName>()
            .Facade().Name;

        // The matcher links the destination product to the inserted layout by instance id. Its own
        // Id is what the instance filter points back to.
        var matcherFamily =
            destinationProduct.AddPredefinedFamily<IDwgViewTemplateGraphicalLayoutMatcher>();
        matcherFamily.EditableFacade().SetProperty(f => f.GraphicalLayoutId, productInstance.Id);
        matcherFamily.EditableFacade().SetProperty(f => f.Name, instanceName);
        matcherFamily.EditableFacade().SetProperty(f => f.SerialNumberInViewTemplate, serialNumber);

        // Filters are only added after the matcher's properties are set. They receive the
        // matcher's Id as their owner.
        AddFamilyFiltersForRequiredFamilies(destinationProduct, productInstance, matcherFamily.Id);
    }

    private void AddFamilyFiltersForRequiredFamilies(
        IProduct destinationProduct,
        IProductInstance graphicalLayout,
        FamilyId matcherId)
    {
        // The constraints are looked up by the kind stored on the layout's own family, not by the
        // command's LayoutKind.
        var kind = graphicalLayout
            .GetPredefinedFamilyOrThrow<IDwgViewTemplateGraphicalLayout>().Facade()
            .GraphicalLayoutKind;

        var requiredFacades = _constraintsProvider.GetObligatoryFacades(kind);
        var forbiddenFacades = _constraintsProvider.GetForbiddenFacades(kind);
        // If the kind has neither obligatory nor forbidden facades, no instance filter is created.
        // The matcher is then left without any filters.
        if (requiredFacades.IsEmpty && forbiddenFacades.IsEmpty)
        {
            return;
        }

        var instanceFilter = destinationProduct.AddPredefinedFamily<IDwgViewTemplateInstanceFilter>();
        instanceFilter.EditableFacade().SetProperty(
            f => f.GraphicalLayoutMatcherId, matcherId.AsUntyped());
        instanceFilter.EditableFacade().SetProperty(f => f.Name, Strings.InstanceFilter);

        // One untyped id is used for both passes, so every family filter, required or forbidden,
        // hangs off this single instance filter.
        var instanceFilterId = instanceFilter.Id.AsUntyped();
        AddFamilyFilters(destinationProduct, instanceFilterId, requiredFacades,
            FilterByFamilyCondition.FamilyMustExistOnEntireDescendantBranch);
        AddFamilyFilters(destinationProduct, instanceFilterId, forbiddenFacades,
            FilterByFamilyCondition.FamilyMustNotExistOnEntireDescendantBranch);
    }

    /// <summary>
    /// Adds one family filter per facade, in list order, each named after its predefined family
    /// description. Despite the parameter name, this is also called with the forbidden facades. An
    /// empty list adds nothing.
    /// </summary>
    private void AddFamilyFilters(
        IProduct destinationProduct,
        InstanceId instanceFilterId,
        ConstantList<FamilyFacadeId> requiredFacades,
        FilterByFamilyCondition familyCondition)
    {
        foreach (var familyFacade in requiredFacades)
        {
            var familyDescription = _facadeSchema.GetPredefinedFamilyDescription(familyFacade);

            var familyFilter =
                destinationProduct.AddPredefinedFamily<IDwgViewTemplateFamilyFilter>();

            familyFilter.EditableFacade().SetProperty(
                f => f.OwningInstanceFilterId, instanceFilterId);

            familyFilter.EditableFacade().SetProperty(
                f => f.SelectedFamilyFacadeId, familyFacade);

            familyFilter.EditableFacade().SetProperty(f => f.FamilyCondition, familyCondition);
            familyFilter.EditableFacade().SetProperty(f => f.Name, familyDescription.Name);

            // Only must-exist filters get property filters. Forbidden families get a family filter
            // alone.
            if (familyCondition
                is FilterByFamilyCondition.FamilyMustExistOnEntireDescendantBranch)
            {
                AddPropertyFilters(destinationProduct, familyDescription, familyFilter.Id);
            }
        }
    }

    /// <summary>
    /// Adds one property filter per property of the family, each owned by the given family filter,
    /// with an empty expression and an empty condition array. The same empty array instance is
    /// passed to every filter. A family with no properties adds nothing.
    /// </summary>
    private void AddPropertyFilters(
        IProduct destinationProduct,
        IPredefinedFamilyDescription familyDescription,
        FamilyId familyFilterId)
    {
        var emptyConditions = Array.Empty<PropertyFilterCondition>();
        var expression = string.Empty;
        foreach (var propertyDescription in familyDescription.Properties)
        {
            var propertyFilter = destinationProduct
                .AddPredefinedFamily<IDwgViewTemplatePropertyFilter>();

            propertyFilter.EditableFacade()
                .SetProperty(f => f.OwningFamilyFilterId, familyFilterId.AsUntyped());

            propertyFilter.EditableFacade()
                .SetProperty(f => f.PropertyId, propertyDescription.PropertyId);

            propertyFilter.EditableFacade().SetProperty(f => f.Expression, expression);

            propertyFilter.EditableFacade()
                .SetProperty(f => f.PropertyFilterConditions, emptyConditions);
        }
    }

    /// <summary>
    /// Takes the highest serial number among the product's existing matchers, with -1 when there
    /// are none, and adds one. For example, existing numbers 0, 1 and 2 give 3, and no matchers
    /// give 0.
    /// </summary>
    private int GetNextSerialNumber(IProduct product)
    {
        return product
            .GetPredefinedFacades<IDwgViewTemplateGraphicalLayoutMatcher>()
            .MaxOrDefault(l => l.SerialNumberInViewTemplate, -1) + 1;
    }
}
