using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

/// <summary>
/// Обновитель иерархии компонентов IFC-модели
/// </summary>
interface IConcurrentIfcModelHierarchyUpdater 
{
    /// <summary>
    /// Обновляет уровни компонентов в соответствии с отношениями в IFC-модели
    /// </summary>
    /// <param name="ifcModelContainedProductInstancesByGlobalId">Компоненты IFC-модели по глобальному id компонента в ней</param>
    /// <param name="instanceInLevelRelations">Отношения компонентов - уровней в IFC-модели</param>
    void UpdateInstancesCurrentLevelAccordingToReferences(ReadOnlyDictionary<IfcGuid, IProductInstance> ifcModelContainedProductInstancesByGlobalId, ReadOnlyDictionary<IfcGuid, IfcGuid> instanceInLevelRelations);

    /// <summary>
    /// Обновляет здания, к которым привязаны компоненты, в соответствии с отношениями в IFC-модели
    /// </summary>
    /// <param name="ifcModelContainedProductInstancesByGlobalId">Компоненты IFC-модели по глобальному id компонента в ней</param>
    /// <param name="levelInBuildingRelations">Отношения уровней - зданий в IFC-модели</param>
    void UpdateInstancesCurrentBuildingAccordingToReferences(ReadOnlyDictionary<IfcGuid, IProductInstance> ifcModelContainedProductInstancesByGlobalId, ReadOnlyDictionary<IfcGuid, IfcGuid> levelInBuildingRelations);
}
