using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.OPS.Db.DbTables.DbDevices;

namespace Prisarix.ObjectLib.ASU.Db.Kinds;

/// <summary>Контроллер.</summary>
/// <remarks>
/// <p/> В него могут входать входы-выходы.
/// <p/> Он может входить в одно из больших устройств.
/// </remarks>
public sealed class ControllerKind : CabinetDeviceKind<ControllerKind, DbOpsController>, IChildOf<CabinetKind>,
  ILinksWith<ControllerKind>, ILinksWith<IoModuleKind> {

  /// <summary>
  /// Both arguments are checked before dispatch so the visitor never gets a null device.
  /// </summary>
  protected override T Visit<T>(DbOpsController device, ICabinetDeviceVisitor<T> visitor) {
    Guard.ThrowIf.Argument.IsNull(device);
    Guard.ThrowIf.Argument.IsNull(visitor);
    return visitor.Controller(device);
  }

  public static ControllerKind Instance { get; } = new();
}
