/*
 * Singleton cabinet kind. Its module tables are the catalog tables of those children that
 * ControllerKind.Instance.Takes accepts, and children with no catalog table are skipped.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Data;
using Prisarix.OPS.Db.Enums;

namespace Prisarix.ObjectLib.ASU.Db.Kinds;

/// <summary>Шкаф.</summary>
/// <remarks>Загдек только контроллер, остальное - модули.</remarks>
public sealed class CabinetKind : CabinetDeviceKind<CabinetKind> {
  public ImmutableArray<Type> StandingModuleTables =>
    [.. Children.Where(ControllerKind.Instance.Takes).Select(child => child.CatalogTable).OfType<Type>()];

  /// <summary>
  /// A device counts as a module only if this cabinet kind and the controller kind both accept it.
  /// </summary>
  public bool TakesModule(IDbObject device) => TakesDevice(device) && ControllerKind.Instance.TakesDevice(device);
  public static CabinetKind Instance { get; } = new();
}
