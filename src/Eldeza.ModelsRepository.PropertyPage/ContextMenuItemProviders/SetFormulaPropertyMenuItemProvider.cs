/*
 * Offers a context menu command that turns a property into a formula field by opening a setting
 * window. If the model of the property's owner family is a template product, the indirect formula
 * window is tried first, and the command ends there if that attempt reports success. Otherwise,
 * and for every non-template product, the regular formula window is shown for the product and
 * property. The client repository goes to the base class, and both window services are checked for
 * null.
 */
using Eldeza.ModelsRepository.DataCache;
using Eldeza.Product.Gui;
using System;
using System.Threading.Tasks;
using DIC = Eldeza.Core.Container.Attributes;

namespace Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders;

[DIC.InstancePerRequest(typeof(Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
internal sealed class SetFormulaPropertyMenuItemProvider : ContextMenuItemProviderWithOuterProduct
{
    private readonly IConcurrentFormulaFieldSettingWindowService _formulaFieldSettingWindowService;
    private readonly IConcurrentIndirectFormulaFieldSettingWindowService _indirectFormulaFieldSettingWindowService;
    public SetFormulaPropertyMenuItemProvider(
        IConcurrentClientRepository clientRepository, 
        IConcurrentFormulaFieldSettingWindowService formulaFieldSettingWindowService, IConcurrentIndirectFormulaFieldSettingWindowService indirectFormulaFieldSettingWindowService)
        : base(clientRepository)
    {
        // These checks run after the base constructor, so the base has already received
        // clientRepository before it is tested here.
        Guard.ThrowIf.Argument.IsNull(indirectFormulaFieldSettingWindowService, nameof(indirectFormulaFieldSettingWindowService));
        Guard.ThrowIf.Argument.IsNull(formulaFieldSettingWindowService, nameof(formulaFieldSettingWindowService));
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));

        _formulaFieldSettingWindowService = formulaFieldSettingWindowService;
        _indirectFormulaFieldSettingWindowService = indirectFormulaFieldSettingWindowService;
    }

    public override string CommandId => "SetValueAsFormulaContextMenuCommand";

    public override string CommandName => Resources.Strings.SetAsFormulaField;


    protected override async Task ExecuteAsync(IDataCacheEntry<IProductData> product, SingleFamilyProperty property)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        // The template test uses the model id taken from the property's owner family's data
        // object, not from the product entry.
        if (IsTemplateProduct(property.OwnerFamilyId.DataObjectId.ModelId))
        {
            // ConfigureAwait(true) resumes on the captured context, so the fallback window below
            // opens from the same context as this attempt. A false result falls through to the
            // regular window.
            if (await _indirectFormulaFieldSettingWindowService.TryShowAsync(property).ConfigureAwait(true))
            {
                return;
            }
        }

        
        // ConfigureAwait(false) is used here because no code runs after this await.
        await _formulaFieldSettingWindowService.ShowAsync(product, property).ConfigureAwait(false);
    }
}
