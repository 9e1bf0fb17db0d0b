using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;

namespace Prisarix.ObjectLib.ASU.Db.Signals;

/// <summary>
/// Количество адресов по сигналу. Их считают правила связей ОПС.
/// </summary>
public static class UnitSignalExtensions
{
    /// <summary>
    /// Количество адресов по устройству сигнала.
    /// </summary>
    /// <param name="signal">
    /// Сигнал с входящим устройством.
    /// </param>
    /// <returns>
    /// Количество.
    /// </returns>
    public static int Addresses<TSignal>(this TSignal signal)
        where TSignal : struct, IUnitSignal
        => OpsLinkRules.AddressesOf(signal.Device as DbOpsDevice);
}
