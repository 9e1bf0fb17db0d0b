using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;




namespace Eldeza.ModelsRepository.BasicData;


/// <summary>
///   Структура описывает параметры отрисовки выносной линии
/// </summary>
/// <param name = "LeaderPosition">
///   Координаты выреза выносной линии.
///   Ставится в метрах
/// </param>
/// <param name = "ExtensionLinePosition">
///   Координаты выреза внутри подключаемого семейства.
///   Ставится в метрах
/// </param>
/// <param name = "LeaderPositionHeight">
///   Высота размещения вырезов.
///   Ставится в метрах
/// </param>
public readonly record struct LeaderPositionParameters(Position2D LeaderPosition, Position2D ExtensionLinePosition, Meter LeaderPositionHeight)
{
    #region Public Members

    /// <summary>
    ///   Extension line position
    /// </summary>
    public Position3D ExtensionLinePosition3D => ExtensionLinePosition.ToPosition3D(LeaderPositionHeight);

    /// <summary>
    ///   Leader position
    /// </summary>
    public Position3D LeaderPosition3D => LeaderPosition.ToPosition3D(LeaderPositionHeight);

    #endregion
}
