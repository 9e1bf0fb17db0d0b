namespace Eldeza.IfcStructureBuilding;

/// <summary>
/// Идентификатор экземпляра компонента в рамках одного файла Ifc со сжатой геометрией
/// </summary>
/// <param name="IfcGuid">Уникальный идентификатор IFC объекта</param>
public readonly record struct IfcComponentInstanceId(Eldeza.ModelsRepository.DataProvider.IfcGuid IfcGuid);
