using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.EquipmentConnectionPoints;

/// <summary>
/// База вычислителей точек подключения и длин семейств с фасадом <typeparamref name="T"/>.
/// </summary>
public abstract class EquipmentConnectionPointsCalculator<T> : IEquipmentConnectionPointsCalculator, IEquipmentLengthCalculator
    where T : class, IPredefinedFamilyFacade
{
    public Type FamilyFacadeType => typeof(T);

    public abstract ConstantSet<ConnectionPointTag> ConnectionPointTags { get; }

    List<EquipmentConnectionPoint> IEquipmentConnectionPointsCalculator.GetPoints(IPredefinedFamilyFacade facade,
        in TransformationMatrixStruct collectedTransformation) => GetPoints((T)facade, collectedTransformation);

    public Distance GetLength(IPredefinedFamilyFacade familyFacade, ConnectionPointTag startTag, ConnectionPointTag endTag) =>
        GetLength((T)familyFacade, startTag, endTag);

    /// <summary>
    /// Точки подключения семейства, размещённого преобразованием.
    /// </summary>
    protected abstract List<EquipmentConnectionPoint> GetPoints(T family, in TransformationMatrixStruct collectedTransformation);

    /// <summary>
    /// Длина пути между двумя точками: по умолчанию расстояние по прямой между ними.
    /// </summary>
    protected virtual Distance GetLength(T family, ConnectionPointTag startTag, ConnectionPointTag endTag)
    {
        var points = GetPoints(family, TransformationMatrixStruct.Identity);
        return points.Single(p => p.Tag == startTag).Position.DistanceTo(points.Single(p => p.Tag == endTag).Position);
    }
}
