/*
 * Concrete dependency dialog that links the chosen property to one dependent field. It keeps the
 * dependent property and its owner family from the SingleFamilyProperty. Filter lists only
 * candidates whose value type matches and drops the dependent property itself. SetDependency sends
 * a SetDependentPropertyCommand built from the selected property and the dependent field.
 */
using Eldeza.Editor.Basic.Events.PropertyChanging;
using Eldeza.Core;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui;
using Eldeza.PropertyPage.FormulaEditing.ProductStructureTree;
using Eldeza.ProductSelectionSet;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Container;

namespace Eldeza.PropertyPage.FormulaEditing.ViewModels;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDependentFieldSettingViewModel : ConcurrentDependencySettingViewModel,
    IConcurrentDependentFieldSettingViewModel
{
    private readonly FamilyId _ownerFamilyId;
    private readonly IPropertyDescriptionData _dependentProperty;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;


    public ConcurrentDependentFieldSettingViewModel(
        IAsyncLifetime ownLifetime,
        IDataCacheEntry<IProductData> product,
        SingleFamilyProperty property,
        IConcurrentProductStructureTreeSelector productStructureTreeSelector,
        IConcurrentSelectedObjectsClient selectedObjectsClient,
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentTypeDefinitionSchema typeDefinitionSchema,
        IConcurrentUIDispatcherManager dispatcherManager) : base(ownLifetime, product, property.PropertyDescription,
        productStructureTreeSelector, selectedObjectsClient, typeDefinitionSchema, dispatcherManager)
    {
        Guard.ThrowIf.Argument.IsNull(dispatcherManager);
        Guard.ThrowIf.Argument.IsNull(selectedObjectsClient);
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(productStructureTreeSelector);
        Guard.ThrowIf.Argument.IsNull(ownLifetime);
        Guard.ThrowIf.Argument.IsNull(product);
        _dependentProperty = property.PropertyDescription;
        _ownerFamilyId = property.OwnerFamilyId;
        _commandsClient = commandsClient;
    }

    /// <summary>
    /// Keeps the command disabled until a property is selected.
    /// </summary>
    protected override bool CanSetDependency()
    {
        return SelectedProperty is not null;
    }

    protected override void SetDependency()
    {
        // Checked again because Execute can be called without CanExecute being checked first.
        if (SelectedProperty is not null)
        {
            // Identifies the dependent field by its owner family and the dependent property's id.
            var dependentFieldId = new InstanceFieldId(_ownerFamilyId, _dependentProperty.PropertyId);
            // The selected property's FieldId is the first argument and the dependent field is the
            // second.
            var command = new SetDependentPropertyCommand(SelectedProperty.FieldId, dependentFieldId);
            // The call's return value is not used, so nothing here waits for the outcome or
            // inspects it.
            _commandsClient.SendCommand<EmptyOutput>(command);
        }
    }

    protected override bool Filter(FamilyId ownerFamilyId, IPropertyDescriptionData propertyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription);
        // A value type that differs excludes the candidate before the identity check runs.
        if (propertyDescription.ValueType != _dependentProperty.ValueType)
        {
            return false;
        }
        // Excludes only the dependent property itself. With owner family F and property P, the
        // pair (F, P) gives false, while (G, P) and (F, Q) give true.
        return !(ownerFamilyId == _ownerFamilyId && propertyDescription.PropertyId == _dependentProperty.PropertyId);
    }
}
