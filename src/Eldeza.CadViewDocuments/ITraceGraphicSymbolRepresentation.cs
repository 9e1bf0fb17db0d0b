using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Интерфейс, описывающий методы отображения представления траекторной семейства-условного обозначения.
/// </summary>
public interface ITraceGraphicSymbolRepresentation
{
  /// <summary>
  /// Получает способ интерполяции траектории экземпляра.
  /// </summary>
  TraceSegmentInterpolation TraceSegmentInterpolation { get; }

  /// <summary>
  /// Получает габарит.
  /// </summary>
  BoundingBox3D GetBoundBox(IAxis axis, ITraceGraphicSymbolData traceGraphicSymbolData);

  /// <summary>
  /// Отображает экземпляр.
  /// </summary>
  /// <param name="axis">Траектория базовой линии на оси.</param>
  /// <param name="traceGraphicSymbolData">Данные о семействе.</param>
  /// <param name="geometry">Объект отображения на графическом устройстве.</param>
  void Draw(IAxis axis, ITraceGraphicSymbolData traceGraphicSymbolData, IGiGeometry geometry);

  /// <summary>
  /// Отображает экземпляр с смещением ручки.
  /// </summary>
  /// <param name="axis">Траектория базовой линии на оси.</param>
  /// <param name="traceGraphicSymbolData">Данные о семействе.</param>
  /// <param name="geometry">Объект отображения на графическом устройстве.</param>
  /// <param name="grip">Ручка.</param>
  /// <param name="offset">Смещение ручки.</param>
  void Draw(IAxis axis, ITraceGraphicSymbolData traceGraphicSymbolData, IGiGeometry geometry, InstanceGrip grip, SpaceVector offset);

  /// <summary>
  /// Возвращает коллекцию ручек семейства.
  /// </summary>
  /// <param name="axis">Траектория базовой линии на оси.</param>
  /// <param name="traceGraphicSymbolData">Данные о семействе.</param>
  /// <param name="ownerTransformation">Трансформация экземпляра - владельца ручки.</param>
  /// <param name="grips">Коллекция ручек семейства.</param>
  /// <returns>Коллекция ручек.</returns>
  IReadOnlyList<DefaultCustomGripData> GetGripPoints(
    IAxis axis,
    ITraceGraphicSymbolData traceGraphicSymbolData,
    TransformationMatrix ownerTransformation,
    IReadOnlyList<InstanceGrip> grips);
}
