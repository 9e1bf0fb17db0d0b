using Eldeza.CommonValueObjects;
using Eldeza.MeshCompression;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.IfcStructureBuilding;

/// <summary>
/// Объект подмесширования для узла гибридной структуры для объекта со сжатой геометрией
/// </summary>
/// <param name="Mesh">Сжатая геометрия</param>
/// <param name="Color">Цвет геометрии</param>
/// <param name="Transformation">Локальное преобразование</param>
/// <param name="IsMeshUnlocked">Признак разрешения изменения геометрии</param>
/// <param name="IsColorUnlocked">Признак разрешения изменения цвета</param>
/// <param name="IsTransformationUnlocked">Признак разрешения изменения местоположения</param>
public sealed record IfcGraphicShell(
    CompressedMesh Mesh, 
    Color Color, 
    TransformationMatrix Transformation,
    bool IsMeshUnlocked, 
    bool IsColorUnlocked,
    bool IsTransformationUnlocked);
