namespace Eldeza.ModelsRepository.DataCache;

/// <summary> Вид экземпляра изделия </summary>
public enum ProductInstanceKind
{
    /// <summary> Обычный экземпляр изделия </summary>
    Regular = 0,

    /// <summary> Изделие, агрегирующее IFC-модель </summary>
    IfcModelAggregatingProduct = 1,

    /// <summary> Проект документации </summary>
    DocumentationProject = 2,
}
