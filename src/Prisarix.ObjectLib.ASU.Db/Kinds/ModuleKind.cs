using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;

namespace Prisarix.ObjectLib.ASU.Db.Kinds;

/// <summary>
/// Модуль.
/// </summary>
/// <remarks>
/// <p/> Обсуживает устройства, включённые в контроллерный шкаф.
/// <p/> Одновременно не обсуживает входы-выходы.
/// <p/> Может входить в контроллерный шкаф.
/// </remarks>
public sealed class ModuleKind : CabinetDeviceKind<ModuleKind, DbOpsControlAndOperationDevice>, IChildOf<ControllerKind> {
  
  /// <summary>
  /// A module hangs only by a cabinet link, unlike an I/O module.
  /// </summary>
  protected override bool HangsBy(OpsLinkTypeEnum link) => link == OpsLinkTypeEnum.Cabinet;

  /// <summary>
  /// Dispatches to the visitor's module branch after rejecting null arguments.
  /// </summary>
  protected override T Visit<T>(DbOpsControlAndOperationDevice device, ICabinetDeviceVisitor<T> visitor) {
    Guard.ThrowIf.Argument.IsNull(device);
    Guard.ThrowIf.Argument.IsNull(visitor);
    return visitor.Module(device);
  }

  public static ModuleKind Instance { get; } = new();
}
