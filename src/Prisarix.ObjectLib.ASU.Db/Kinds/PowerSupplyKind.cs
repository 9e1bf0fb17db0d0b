/*
 * Singleton kind for reserve power supply devices in a cabinet. It takes no signals, reads its
 * letter code from codes.PowerSupply and sends visitors to their PowerSupply method.
 */
using Prisarix.ObjectLib.ASU.Db.Marking;
using Prisarix.OPS.Db.DbTables.DbDevices;

namespace Prisarix.ObjectLib.ASU.Db.Kinds;

/// <summary>Блок аккумуляторной батареи.</summary>
public sealed class PowerSupplyKind : CabinetDeviceKind<PowerSupplyKind, DbOpsReservePowerSupply>, IChildOf<CabinetKind> {

  public override string LetterCodeIn(AsuLetterCodes codes) {
    Guard.ThrowIf.Argument.IsNull(codes);
    return codes.PowerSupply;
  }

  /// <summary>
  /// Set to false, so this kind accepts no signals.
  /// </summary>
  public override bool TakesSignals => false;

  protected override T Visit<T>(DbOpsReservePowerSupply device, ICabinetDeviceVisitor<T> visitor) {
    Guard.ThrowIf.Argument.IsNull(device);
    Guard.ThrowIf.Argument.IsNull(visitor);
    return visitor.PowerSupply(device);
  }

  public static PowerSupplyKind Instance { get; } = new();

}
