using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// Представляет конвертер доменных объектов типа <see cref="SurfaceIncutPoints"/> и их дто-представления.
/// </summary>
internal sealed class DtoSurfaceIncutPointsConverter : DtoConverter<SurfaceIncutPoints, DtoList<DtoIncutPoint>>
{
    /// <summary>
    /// A single static element converter is reused for every point, in both directions.
    /// </summary>
    private static readonly DtoIncutPointConverter IncutPointConverter = new();

    /// <summary>
    /// Преобразует объект типа <see cref="SurfaceIncutPoints"/> в его дто-представление.
    /// </summary>
    /// <param name="objInstance">Конвертируемый объект.</param>
    /// <returns>Дто-представление конвертируемого объекта.</returns>
    public override DtoList<DtoIncutPoint> ToDto(SurfaceIncutPoints objInstance)
    {
        Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
        // Points are written in the enumeration order of SurfaceIncutPoints, and FromDto rebuilds
        // them in list order.
        return new(objInstance.Select(id => IncutPointConverter.ToDto(id)));
    }

    /// <summary>
    /// Создает объект типа <see cref="SurfaceIncutPoints"/> по его дто-модели.
    /// </summary>
    /// <param name="dtoObject">Дто-представление объекта.</param>
    /// <returns>Доменный-объект.</returns>
    public override SurfaceIncutPoints FromDto(DtoList<DtoIncutPoint> dtoObject)
    {
        Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

        // A deserialized list can lack its element collection. This is reported as an
        // uninitialized DTO naming the missing member, not as a NullReferenceException.
        if (dtoObject.DtoElements == null)
        {
            throw new DtoWasNotInitException($"{nameof(DtoList<DtoIncutPoint>)}.{nameof(DtoList<DtoIncutPoint>.DtoElements)}");
        }

        return new(dtoObject.DtoElements.ToConstantList(dto => IncutPointConverter.FromDto(dto)));
    }
}
