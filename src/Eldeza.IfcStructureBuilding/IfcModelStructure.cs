using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcStructureBuilding;

/// <summary>
/// Построенные в ходе анализа Ifc-файла связи
/// </summary>
public sealed class IfcModelStructure
{
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="components">Компоненты объектов</param>
    /// <param name="instances">Экземпляры</param>
    /// <param name="instanceInLevelRelations">Карта принадлежности экземпляров уровням</param>
    /// <param name="levelInBuildingRelations">Карта принадлежности уровней зданиям</param>
    public IfcModelStructure(
        ConstantList<IfcComponent> components, 
        ConstantList<IfcComponentInstance> instances,
        ConstantDictionary<IfcGuid, IfcGuid> instanceInLevelRelations,
        ConstantDictionary<IfcGuid, IfcGuid> levelInBuildingRelations)
    {
        // All four collections must be initialized; empty relation maps are valid and mean no
        // links were found.
        Guard.ThrowIf.Argument.IsStructNotInitialized(components.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(instances.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(instanceInLevelRelations.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(levelInBuildingRelations.IsValid);

        Components = components;
        Instances = instances;
        InstanceInLevelRelations = instanceInLevelRelations;
        LevelInBuildingRelations = levelInBuildingRelations;
    }

    /// <summary>
    /// Компоненты объектов
    /// </summary>
    public ConstantList<IfcComponent> Components { get; }
    
    /// <summary>
    /// Экзмепляры
    /// </summary>
    public ConstantList<IfcComponentInstance> Instances { get; }
    
    /// <summary>
    /// Карта принадлежности экземпляров уровням
    /// </summary>
    public ConstantDictionary<IfcGuid, IfcGuid> InstanceInLevelRelations { get; }
    
    /// <summary>
    /// Карта принадлежности уровней зданиям
    /// </summary>
    public ConstantDictionary<IfcGuid, IfcGuid> LevelInBuildingRelations { get; }
}
