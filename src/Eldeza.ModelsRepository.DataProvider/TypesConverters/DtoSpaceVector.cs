using System;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// Представляет дто-тип для объектов типа <see cref="SpaceVector"/>.
/// </summary>
[Serializable]
public sealed class DtoSpaceVector
{
    /// <summary>
    /// Создает новый экземпляр, не задавая свойства.
    /// </summary>
    public DtoSpaceVector() { }

    /// <summary>
    /// Создает новый экземпляр, задавая свойства по объекту <see cref="SpaceVector"/>.
    /// </summary>
    /// <param name="vector">Вектор пространства, по которому будет задаваться свойства.</param>
    public DtoSpaceVector(SpaceVector vector)
    {
        // Coordinates are stored in metres. ToSpaceVector reads them back with FromMeter, so both
        // sides must use the same unit.
        X = vector.X.ValueInMeter();
        Y = vector.Y.ValueInMeter();
        Z = vector.Z.ValueInMeter();
    }

    /// <summary>
    /// Метод конвертирует дто-объект в объект вектора пространства.
    /// </summary>
    /// <returns>Созданный из дто-объекта вектор пространства.</returns>
    public SpaceVector ToSpaceVector()
    {
        // Unlike the speed and pressure DTOs, there is no CreateOrThrow step here. The three metre
        // values go straight to the SpaceVector constructor.
        return new(X.FromMeter(), Y.FromMeter(), Z.FromMeter());
    }

    /// <summary>
    /// Получает или задает значение оси X.
    /// </summary>
    public double X
    {
        get;
        set;
    }

    /// <summary>
    /// Получает или задает значение оси Y.
    /// </summary>
    public double Y
    {
        get;
        set;
    }

    /// <summary>
    /// Получает или задает значение оси Z.
    /// </summary>
    public double Z
    {
        get;
        set;
    }
}
