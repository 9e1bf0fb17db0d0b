using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

/// <summary>Контакт в связанном узле шаблона ссылочной точки.</summary>
/// <param name="UnitIndex">Индекс в связанном узле шаблона ссылочной точки.</param>
/// <param name="Unit">Связанный узел шаблона ссылочной точки.</param>
/// <param name="Device">Устройство, в котором находится разъём.</param>
/// <param name="ConnectionIndex">Индекс разъёма.</param>
/// <param name="Connection">Разъём на устройстве, связанный с текущим контактом.</param>
public readonly record struct AsuTemplateConnection(int UnitIndex, DbAsuNodeTemplateUnit Unit, IDbObject Device,
  int ConnectionIndex, DbOpsTrainKitItem Connection) : IUnitSignal {

  public string Title => Unit.Title + @": " + Connection.TrainName;
  /// <summary>
  /// Controller is always zero here; the key rests only on the unit id.
  /// </summary>
  public DeviceKey DeviceKey => new(Controller: 0, Unit.UnitId);
}
