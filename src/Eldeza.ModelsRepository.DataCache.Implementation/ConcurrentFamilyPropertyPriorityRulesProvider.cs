/*
 * Builds, once in the constructor, a fixed map from family facade id to a table that gives field
 * ids a priority for naming an object, and GetPriorityOrder only reads that map afterwards. Each
 * facade the schema lists under the multiple-family base type gets a single entry: its Name field
 * at priority 0. The view-path predefined family gets ViewName at 0 and Catalog at 1. Any other
 * facade gets the shared empty table. One instance is shared per project lifetime scope.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Services;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using System;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Реализация контроллера, предоставляющего порядок приоритета свойств семейств для определения названия объекта.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentFamilyPropertyPriorityRulesProvider : IConcurrentFamilyPropertyPriorityRulesProvider {
    /// <summary>
    /// Assigned only in the constructor and never replaced, so every later call reads the same map.
    /// </summary>
    private readonly ConstantDictionary<FamilyFacadeId, ConstantDictionary<DataValueFieldId, int>> _priorityOrderByFacadeId;

    /// <summary>
    /// Инициализирует новый экземпляр <see cref="ConcurrentFamilyPropertyPriorityRulesProvider"/>
    /// </summary>
    /// <param name="familyFacadeFieldIdProvider">Экземпляр <see cref="IConcurrentFamilyFacadeFieldIdProvider"/></param>
    /// <param name="familyFacadeSchema">Схема фасадов семейства</param>
    /// <exception cref="ArgumentNullException"></exception>
    public ConcurrentFamilyPropertyPriorityRulesProvider(IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider, IConcurrentFamilyFacadeSchema familyFacadeSchema) {
        Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider);
        Guard.ThrowIf.Argument.IsNull(familyFacadeSchema);

        // Runs only after both guards pass, so the builder never sees a null provider or schema.
        _priorityOrderByFacadeId = BuildPrioritiesOrderByFacadeId(familyFacadeFieldIdProvider, familyFacadeSchema);
    }

    /// <summary>
    /// The priorities of the facade's fields; a facade the rules do not name gets an empty order.
    /// </summary>
    public ConstantDictionary<DataValueFieldId, int> GetPriorityOrder(FamilyFacadeId facadeId) {
        // An unknown facade returns Empty, never null and never an exception. For example, a
        // facade that is neither a multiple family nor the view path yields a table with no
        // fields.
        return _priorityOrderByFacadeId.TryGetValue(facadeId, out var order) ? order : ConstantDictionary<DataValueFieldId, int>.Empty;
    }

    private static ConstantDictionary<FamilyFacadeId, ConstantDictionary<DataValueFieldId, int>> BuildPrioritiesOrderByFacadeId(IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider, IConcurrentFamilyFacadeSchema familyFacadeSchema) {
        var result = ConstantDictionary.CreateBuilder<FamilyFacadeId, ConstantDictionary<DataValueFieldId, int>>();

        // Resolved once before the loop because every multiple-family facade gets the same Name
        // field id at priority 0.
        var multipleFamilyFacadeNameFieldId = familyFacadeFieldIdProvider.FromMultipleFacade((IMultipleFamilyFacade facade) => facade.Name);

        //приоритет для множественных семейств (опционная сущность мульти семейства)
        foreach (var facadeId in familyFacadeSchema.GetFacadeIdsByBaseType(typeof(IMultipleFamilyFacade)))
            result.Add(facadeId, BuildPropertyPriorities((multipleFamilyFacadeNameFieldId, 0)));

        //приоритет для свойства ViewPath
        var viewPath = (IFamilyFacadeIdProvider)familyFacadeSchema.GetPredefinedFamilyDescription(typeof(IViewPath));
        // The cast throws InvalidCastException if the schema's description for IViewPath does not
        // implement IFamilyFacadeIdProvider.
        var viewPathFacadeId = viewPath.FacadeId;
        // A two-entry table: ViewName maps to 0 and Catalog maps to 1.
        var viewPathPriorities = BuildPropertyPriorities(
            (familyFacadeFieldIdProvider.FromPredefinedFacade((IViewPath facade) => facade.ViewName), 0),
            (familyFacadeFieldIdProvider.FromPredefinedFacade((IViewPath facade) => facade.Catalog), 1)
        );
        result.Add(viewPathFacadeId, viewPathPriorities);

        // Turns the filled builder into the constant map that the constructor stores.
        return result.MoveToConstant();
    }

    /// <summary>
    /// Keys by field id and stores the paired number as the value. An empty argument list gives an
    /// empty table.
    /// </summary>
    private static ConstantDictionary<DataValueFieldId, int> BuildPropertyPriorities(params (DataValueFieldId propertyId, int priority)[] items) {
        return items.ToConstantDictionary(item => item.propertyId, item => item.priority);
    }
}
