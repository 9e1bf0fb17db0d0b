using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Db.Enums;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Ports
{
    /// <summary>
    /// Правила разъёма: что он несёт и какие адреса занимает.
    /// </summary>
    public static class LinkTypeExtensions
    {
        /// <summary>
        /// <paramref name="port"/> несёт сигнал устройства с типом выхода <paramref name="connection"/>.
        /// </summary>
        public static bool Takes(this DbOpsTrainKitItem port, DbOpsTrainKitItem connection)
        {
            Guard.ThrowIf.Argument.IsNull(port, nameof(port));
            Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));

            // A port or connection with no link type gives TypeId -1 to the rule check.
            return OpsLinkRules.Takes(port.LinkKind(), port.TypeId(), connection.LinkKind(), connection.TypeId());
        }

        /// <summary>
        /// Сколько адресов может занять разъём: <c>null</c> — тип выхода не обычный либо адреса не считаются.
        /// </summary>
        public static int? AddressCapacity(this DbOpsTrainKitItem port, double reservePercent)
        {
            Guard.ThrowIf.Argument.IsNull(port, nameof(port));

            var type = port.ConnectionType();
            // Only ordinary links whose address type is counted get a capacity. Any other type, or
            // a missing one, means no limit.
            if (type is not { LinkType: OpsLinkTypeEnum.Обычный } || !OpsLinkRules.CountsAddresses(type.AddressType))
                return null;

            return OpsLinkRules.AddressCapacity(type.AddressCount, reservePercent);
        }

        /// <summary>
        /// Первый адрес разъёма в линии: начало адресного диапазона, либо единица.
        /// </summary>
        public static int FirstAddress(this DbOpsTrainKitItem port)
        {
            Guard.ThrowIf.Argument.IsNull(port, nameof(port));

            var type = port.ConnectionType();
            // Only non-through ordinary range links start at the range start; everything else
            // starts at 1.
            return type is not null && IsOfRanges(type) ? type.RangeAddressDevStart : 1;
        }

        /// <summary>
        /// Последний адрес разъёма: <c>int.MaxValue</c> — тип выхода не задан.
        /// </summary>
        public static int LastAddress(this DbOpsTrainKitItem port)
        {
            Guard.ThrowIf.Argument.IsNull(port, nameof(port));

            var type = port.ConnectionType();
            // For ranges the stored end is exclusive, so an end of 50 makes 49 the last address. A
            // missing type gives int.MaxValue, an effectively unbounded port.
            return type is null ? int.MaxValue
                : IsOfRanges(type) ? type.RangeAddressDevEnd - 1
                : OpsLinkRules.LastAddress(type.LinkType, type.AddressType, type.ThroughAddressing, type.AddressCount);
        }

        private static bool IsOfRanges(DbOpsLink type)
            => type is { LinkType: OpsLinkTypeEnum.Обычный, AddressType: OpsAddressTypeEnum.Диапазон, ThroughAddressing: false };

        /// <summary>
        /// <c>true</c> — в разъём входит любое число сигналов; <c>false</c> — на разъём приходится один сигнал.
        /// </summary>
        public static bool TakesMany(this DbOpsTrainKitItem port)
        {
            Guard.ThrowIf.Argument.IsNull(port, nameof(port));

            // Ordinary and internal links chain many devices; every other kind carries one signal.
            return port.LinkKind() is OpsLinkTypeEnum.Обычный or OpsLinkTypeEnum.Внутренний;
        }

        /// <summary>
        /// -1 marks a connection with no link type.
        /// </summary>
        private static int TypeId(this DbOpsTrainKitItem connection) => connection.ConnectionType()?.DbId ?? -1;
    }
}
