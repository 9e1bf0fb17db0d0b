/*
 * Fills an object type data transfer object from a product's families in the same four-pass order
 * as the instance builder: common predefined handlers, profile property handler, default attribute
 * handlers, default property handler. One set of handled field ids spans both property passes, so
 * properties handled under the profile are not handled again by the default pass.
 */
using Eldeza.ModelsRepository.Products;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Extensions;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;

using ModelsRepository.BasicData;
using ModelsRepository.DataProvider;
using ModelsRepository.Families;
using ModelsRepository.PredefinedFamilies;

/// <summary>
/// Строит семейства продукта.
/// </summary>
internal sealed class ProductFamiliesBuilder : IProductFamiliesBuilder
{
    /// <summary>
    /// Keyed by the interface type of a predefined family's description; lookup picks at most one
    /// handler per family per pass.
    /// </summary>
    private readonly ConstantDictionary<Type, IProductFamilyBuildingHandler> _commonHandlers;
    private readonly PropertyIteratingProductFamilyBuildingHandler _profileHandler;
    private readonly ConstantDictionary<Type, IProductFamilyBuildingHandler> _defaultAttributesHandlers;
    private readonly PropertyIteratingProductFamilyBuildingHandler _defaultPropertyHandler;

    /// <summary>
    /// Инициализирует экземпляр класса.
    /// </summary>
    /// <param name="commonHandlers">Общие обработчики построения предопределённых семейств продукта.</param>
    /// <param name="profileHandler">Обработчик построения семейств свойств продукта,
    /// указанных в профиле экспорта.</param>
    /// <param name="defaultAttributesHandlers">Обработчики построения предопределённых семейств,
    /// указанных вне профиля экспорта.</param>
    /// <param name="defaultPropertyHandler">Обработчик построения семейств свойств продукта,
    /// указанных вне профиля экспорта.</param>
    public ProductFamiliesBuilder(
        ConstantDictionary<Type, IProductFamilyBuildingHandler> commonHandlers,
        PropertyIteratingProductFamilyBuildingHandler profileHandler,
        ConstantDictionary<Type, IProductFamilyBuildingHandler> defaultAttributesHandlers,
        PropertyIteratingProductFamilyBuildingHandler defaultPropertyHandler)
    {
        // Both dictionaries are structs; an uninitialized default value fails here, while the
        // property handlers are stored unchecked.
        Guard.ThrowIf.Argument.IsStructNotInitialized(commonHandlers.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(defaultAttributesHandlers.IsValid);

        _commonHandlers = commonHandlers;
        _profileHandler = profileHandler;
        _defaultAttributesHandlers = defaultAttributesHandlers;
        _defaultPropertyHandler = defaultPropertyHandler;
    }

    /// <inheritdoc />
    public void BuildAndAddProductFamilies(ObjectTypeDataTransferObjectBuilder builder, IReadOnlyProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(builder);
        Guard.ThrowIf.Argument.IsNull(product);

        // Materialized once so every pass sees the same families in the same order.
        ConstantList<ReadOnlyProductFamily> families = product.Families.ToConstantList();
        // Filled by PropertyIteratingProductFamilyBuildingHandler when TryHandle succeeds and read
        // before each property, so it carries profile results into the default pass.
        var handledProperties = new HashSet<InstanceFieldId>();

        BuildPredefinedFamilies(builder, families, _commonHandlers);
        BuildProperties(builder, families, _profileHandler, handledProperties);

        // Runs after both profile-driven passes; for example, a property handled by the profile
        // handler is already in handledProperties and is passed over by the default property
        // handler.
        BuildPredefinedFamilies(builder, families, _defaultAttributesHandlers);
        BuildProperties(builder, families, _defaultPropertyHandler, handledProperties);
    }
    
    private static void BuildPredefinedFamilies(ObjectTypeDataTransferObjectBuilder builder,
        ConstantList<ReadOnlyProductFamily> families, ConstantDictionary<Type, IProductFamilyBuildingHandler> handlers)
    {
        foreach (var family in families)
        {
            // IsPredefined both filters and casts; plain families are seen only by the property
            // passes.
            if (!family.IsPredefined(out var predefinedFamily))
            {
                continue;
            }

            // No handler for the interface type means this family contributes nothing to this
            // pass.
            if (handlers.TryGetValue(predefinedFamily.PredefinedFamilyDescription.IfaceType, out var handler))
            {
                handler.Handle(predefinedFamily, builder);
            }
        }
    }

    private static void BuildProperties(ObjectTypeDataTransferObjectBuilder builder,
        ConstantList<ReadOnlyProductFamily> families, PropertyIteratingProductFamilyBuildingHandler? handler,
        HashSet<InstanceFieldId> handledProperties)
    {
        // A null handler turns the property pass into a no-op.
        if (handler is null)
        {
            return;
        }

        foreach (var family in families)
        {
            handler.Handle(family, builder, handledProperties);
        }
    }
}
