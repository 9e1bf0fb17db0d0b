/*
 * Offers a context menu command that opens the dependent-field setting window for one property of
 * a product. This class holds only the command identity and the protected ExecuteAsync override.
 * The override is reached through ContextMenuItemProviderWithOuterProduct, which is built with the
 * client repository and supplies the product cache entry and the single-family property.
 */
using Eldeza.ModelsRepository.DataCache;
using Eldeza.Product.Gui;
using System.Threading.Tasks;
using DIC = Eldeza.Core.Container.Attributes;

namespace Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders;

/// <summary>
/// The container creates a new instance per request, scoped by the project lifetime tag.
/// </summary>
[DIC.InstancePerRequest(typeof(Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
internal sealed class SetDependentPropertyMenuItemProvider : ContextMenuItemProviderWithOuterProduct
{
    private readonly IConcurrentDependentFieldSettingWindowService _dependentFieldSettingWindowService;


    public SetDependentPropertyMenuItemProvider(IConcurrentDependentFieldSettingWindowService dependentFieldSettingWindowService,
                                          IConcurrentClientRepository clientRepository)
        : base(clientRepository)
    {
        Guard.ThrowIf.Argument.IsNull(dependentFieldSettingWindowService, nameof(dependentFieldSettingWindowService));
        // The base constructor has already run with this repository, so this null check fires only
        // after the base has received the value.
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));

        _dependentFieldSettingWindowService = dependentFieldSettingWindowService;
    }

    public override string CommandId => "SetAsDependentPropertyContextMenuCommand";

    public override string CommandName => Resources.Strings.SetAsDependentField;

    protected override Task ExecuteAsync(IDataCacheEntry<IProductData> product, SingleFamilyProperty property)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));

        // Returns the window service's task directly, so callers await the window operation
        // itself.
        return _dependentFieldSettingWindowService.ShowAsync(product, property);
    }
}
