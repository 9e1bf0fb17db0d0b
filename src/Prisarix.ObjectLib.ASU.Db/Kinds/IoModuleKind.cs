using System.Collections.Immutable;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Db.Enums;

namespace Prisarix.ObjectLib.ASU.Db.Kinds;

/// <summary>
/// Модуль входов-выходов.
/// <p/> Он обсуживает устройство напрямую включается в шкаф, как любое другое устройство.
/// <p/> Он обсуживает устройства, включённые в <see cref="ControllerKind"/>.
/// <p/> Модуль не обсуживает устройства других типов.
/// <p/> Он может входить в <see cref="ControllerKind"/>.
/// </summary>
public sealed class IoModuleKind : CabinetDeviceKind<IoModuleKind, DbAsuIoModule>, IChildOf<ControllerKind>,
  IChildOf<CabinetKind>, ILinksWith<ControllerKind> {

  /// <summary>
  /// The connection argument is ignored: the same standing ports are returned for every connection.
  /// </summary>
  public override ImmutableArray<DbOpsTrainKitItem> PortsHangingBy(IDbObject device, DbOpsTrainKitItem e) =>
    StandingPorts(device);

  /// <summary>
  /// Only railway and train links make an I/O module hang by a device; other link types do not.
  /// </summary>
  protected override bool HangsBy(OpsLinkTypeEnum link) =>
    link == OpsLinkTypeEnum.Railway || link == OpsLinkTypeEnum.Train;

  /// <summary>
  /// Dispatches to the visitor's I/O module branch after rejecting null arguments.
  /// </summary>
  protected override T Visit<T>(DbAsuIoModule device, ICabinetDeviceVisitor<T> visitor) {
    Guard.ThrowIf.Argument.IsNull(device);
    Guard.ThrowIf.Argument.IsNull(visitor);
    return visitor.IoModule(device);
  }

  public static IoModuleKind Instance { get; } = new();
}
