/*
 * Fills an instance's data transfer object from the families of its composition in four fixed
 * passes: predefined families through the common handlers, properties through the profile handler,
 * predefined families through the default attribute handlers, then properties through the default
 * property handler. The two property passes share one set of handled field ids, so a property the
 * profile pass handled is skipped by the default pass.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Extensions;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;

using ModelsRepository.DataProvider;
using ModelsRepository.Families;

using System.Collections.Generic;
using ModelsRepository.PredefinedFamilies;

/// <summary>
/// Строит семейства экземпляра объекта.
/// </summary>
internal sealed class InstanceFamiliesBuilder : IInstanceFamiliesBuilder
{
    /// <summary>
    /// Handlers keyed by the interface type of a predefined family description; each predefined
    /// family reaches at most one handler per pass.
    /// </summary>
    private readonly ConstantDictionary<Type, IInstanceFamilyBuildingHandler> _commonHandlers;
    private readonly PropertyIteratingInstanceFamilyBuildingHandler _profileHandler;
    private readonly ConstantDictionary<Type, IInstanceFamilyBuildingHandler> _defaultAttributesHandlers;
    private readonly PropertyIteratingInstanceFamilyBuildingHandler _defaultPropertyHandler;
    
    /// <summary>
    /// Инициализирует экземпляр класса.
    /// </summary>
    /// <param name="commonHandlers">Общие обработчики построения предопределённых семейств экземпляра объекта.</param>
    /// <param name="profileHandler">Обработчик построения семейств свойств экземпляра объекта,
    /// указанных в профиле экспорта.</param>
    /// <param name="defaultAttributesHandlers">Обработчики построения предопределённых семейств,
    /// указанных вне профиля экспорта.</param>
    /// <param name="defaultPropertyHandler">Обработчик построения семейств свойств экземпляра объекта,
    /// указанных вне профиля экспорта.</param>
    public InstanceFamiliesBuilder(
        ConstantDictionary<Type, IInstanceFamilyBuildingHandler> commonHandlers,
        PropertyIteratingInstanceFamilyBuildingHandler profileHandler,
        ConstantDictionary<Type, IInstanceFamilyBuildingHandler> defaultAttributesHandlers,
        PropertyIteratingInstanceFamilyBuildingHandler defaultPropertyHandler)
    {
        // The dictionaries are structs, so a default value is rejected here; the property handlers
        // are not checked, and BuildProperties skips a null one.
        Guard.ThrowIf.Argument.IsStructNotInitialized(commonHandlers.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(defaultAttributesHandlers.IsValid);

        _commonHandlers = commonHandlers;
        _profileHandler = profileHandler;
        _defaultAttributesHandlers = defaultAttributesHandlers;
        _defaultPropertyHandler = defaultPropertyHandler;
    }

    /// <inheritdoc />
    public void BuildAndAddInstanceFamilies(InstanceFamilyBuildingContext context)
    {
        Guard.ThrowIf.Argument.IsNull(context);

        // Families are copied into a list once so all four passes walk the same families in the
        // same order.
        var families = context.Composition.AsFamilyComposition().Families.ToConstantList();
        // Shared by both property passes: a field id added when a handler succeeds is skipped by
        // every later handler call in this build.
        var handledProperties = new HashSet<InstanceFieldId>();

        BuildPredefinedFamilies(context, families, _commonHandlers);
        BuildProperties(context, families, _profileHandler, handledProperties);

        // The default passes run after the profile passes, so profile handling of a property takes
        // precedence over default handling.
        BuildPredefinedFamilies(context, families, _defaultAttributesHandlers);
        BuildProperties(context, families, _defaultPropertyHandler, handledProperties);
    }

    private static void BuildPredefinedFamilies(
        InstanceFamilyBuildingContext context,
        ConstantList<IReadOnlyFamily> families,
        ConstantDictionary<Type, IInstanceFamilyBuildingHandler> handlers)
    {
        foreach (var family in families)
        {
            // Families that are not predefined are left to the property passes.
            if (family is not IReadOnlyPredefinedFamily predefinedFamily)
            {
                continue;
            }

            // A predefined family whose interface type has no handler in this pass is ignored
            // without error.
            if (handlers.TryGetValue(predefinedFamily.PredefinedFamilyDescription.IfaceType, out var handler))
            {
                handler.Handle(context, predefinedFamily);
            }
        }
    }

    private static void BuildProperties(
        InstanceFamilyBuildingContext context,
        ConstantList<IReadOnlyFamily> families,
        PropertyIteratingInstanceFamilyBuildingHandler? handler,
        HashSet<InstanceFieldId> handledProperties)
    {
        if (handler is null)
        {
            return;
        }

        foreach (var family in families)
        {
            handler.Handle(context, family, handledProperties);
        }
    }
}
