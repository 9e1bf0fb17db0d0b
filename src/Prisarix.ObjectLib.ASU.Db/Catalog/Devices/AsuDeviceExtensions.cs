/*
 * Reads connection data off catalog devices: Connections collects a provider's kit items,
 * ConnectionType picks a valid socket link, and LinkKind, DeviceLink and DisplayTitle turn that
 * link into a kind or a label. Every entry point rejects a null receiver, except the two that take
 * a nullable link.
 */
using System.Collections.Immutable;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

public static class AsuDeviceExtensions
{
    /// <summary>
    /// Any device that is not a DbContactTrainProvider yields an empty array, never null.
    /// </summary>
    public static ImmutableArray<DbOpsTrainKitItem> Connections(this IDbObject device)
    {
        Guard.ThrowIf.Argument.IsNull(device);

        if (device is not DbContactTrainProvider provider)
            return ImmutableArray<DbOpsTrainKitItem>.Empty;

        return provider.Children.OfType<DbOpsTrainKitItem>().ToImmutableArray();
    }

    /// <summary>
    /// Controllers always count as connected. Any other device lacks connections when Connections
    /// is empty, which includes every non-provider.
    /// </summary>
    public static bool LacksConnections(this IDbObject device)
    {
        Guard.ThrowIf.Argument.IsNull(device);

        if (device is DbOpsController)
            return false;

        return device.Connections().IsEmpty;
    }

    /// <summary>
    /// Only temperature sensors give a value, and it is trimmed. Other devices and a null
    /// characteristic give an empty string.
    /// </summary>
    public static string TemperatureCharacteristic(this IDbObject device)
    {
        Guard.ThrowIf.Argument.IsNull(device);

        if (device is not DbAsuSensor sensor || sensor.SensorKind != AsuSensorKind.Temperature)
            return string.Empty;

        string? characteristic = sensor.StaticCharacteristic;
        return characteristic?.Trim() ?? string.Empty;
    }

    /// <summary>
    /// A socket that is null, or whose DbId is zero or less, counts as unset and gives null.
    /// </summary>
    public static DbOpsLink? ConnectionType(this DbOpsTrainKitItem connection)
    {
        Guard.ThrowIf.Argument.IsNull(connection);

        DbOpsLink? socket = connection.DbSlotSocket;

        if (socket is not { DbId: > 0 })
            return null;

        return socket;
    }

    /// <summary>
    /// A null link gives the enum's default value.
    /// </summary>
    public static OpsLinkTypeEnum LinkKind(this DbOpsLink? type) => type?.LinkType ?? default;

    /// <summary>
    /// Directional channels give null. Otherwise, including when ConnectionType returns null, the
    /// kind is read from the raw socket through the internal LinkKind overload.
    /// </summary>
    public static OpsLinkTypeEnum? DeviceLink(this DbOpsTrainKitItem port)
    {
        Guard.ThrowIf.Argument.IsNull(port);

        DbOpsLink? type = port.ConnectionType();

        if (type?.IsDirectionalChannel() != true)
            return port.LinkKind();

        return null;
    }

    internal static OpsLinkTypeEnum LinkKind(this DbOpsTrainKitItem connection)
    {
        Guard.ThrowIf.Argument.IsNull(connection);
        return connection.DbSlotSocket.LinkKind();
    }

    /// <summary>
    /// Example: a name of "  " trims to length zero, so the localized fallback text is returned
    /// instead.
    /// </summary>
    public static string DisplayTitle(this DbOpsLink? connectionType)
    {
        string? name = connectionType?.DbName?.Trim();

        if (name is { Length: > 0 })
            return name;

        return AsuDbLocalizationDictionary.ТипПодключенияНеЗадан.GetLocalizedString();
    }
}
