namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

/// <summary>
/// Привязка присоединения шаблона к порту контроллера: порт, у которого идёт связь с прибором,
/// и место сигнала на этом порту – «<see cref="SortOrder"/>».
/// </summary>
/// <param name="SignalUnitId">Внутренний идентификатор корпуса, обращающегося к своему прибору.</param>
/// <param name="TrainId">Цепь, по которой идёт присоединение.</param>
/// <param name="DeviceUnitId">Внутренний идентификатор корпуса, к порту которого идёт присоединение.</param>
/// <param name="PortId">Внутренний идентификатор порта.</param>
/// <param name="SortOrder">Порядок сигнала на порту.</param>
public readonly record struct TemplateLink(
    int SignalUnitId,
    int TrainId,
    int DeviceUnitId,
    int PortId,
    int SortOrder);
