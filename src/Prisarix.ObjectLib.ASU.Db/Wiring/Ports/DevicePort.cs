using System.Collections.Immutable;

using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Ports
{
    /// <summary>
    /// Разъём устройства: тип разъёма, его сигналы, надпись и вместимость в адресах.
    /// </summary>
    public sealed class DevicePort<TSignal> where TSignal : struct, IUnitSignal
    {
        /// <summary>
        /// Signals is not checked; a default array would throw on the first IsFree or Any call.
        /// </summary>
        internal DevicePort(
            DbOpsTrainKitItem connection,
            PortKind kind,
            string label,
            ImmutableArray<PortSignal<TSignal>> signals,
            int? addressCapacity,
            int moduleAddresses,
            int signalAddresses,
            string nextAddress)
        {
            Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));
            Guard.ThrowIf.Argument.IsNull(kind, nameof(kind));
            Guard.ThrowIf.Argument.IsNull(label, nameof(label));
            Guard.ThrowIf.Argument.IsNull(nextAddress, nameof(nextAddress));

            Connection = connection;
            Kind = kind;
            Label = label;
            Signals = signals;
            AddressCapacity = addressCapacity;
            // Taken addresses count the module output together with the signal addresses, so with
            // capacity 10, 2 module addresses and 9 signal addresses the port is overfull at 11.
            AddressesTaken = moduleAddresses + signalAddresses;
            SignalAddresses = signalAddresses;
            NextAddress = nextAddress;
        }

        /// <summary>
        /// Разъём устройства.
        /// </summary>
        public DbOpsTrainKitItem Connection { get; }

        /// <summary>
        /// Идентификатор разъёма.
        /// </summary>
        public int Id => Connection.TrainId;

        /// <summary>
        /// Тип разъёма.
        /// </summary>
        public DbOpsLink Type => Connection.ConnectionType();

        /// <summary>
        /// Вид разъёма: типовой либо условный.
        /// </summary>
        public PortKind Kind { get; }

        /// <summary>
        /// Надпись разъёма.
        /// </summary>
        public string Label { get; }

        /// <summary>
        /// Сигналы разъёма.
        /// </summary>
        public ImmutableArray<PortSignal<TSignal>> Signals { get; }

        /// <summary>
        /// Разъём несёт устройства последовательно: сколько угодно сигналов.
        /// </summary>
        public bool TakesMany => Connection.TakesMany();

        /// <summary>
        /// Вместимость разъёма в адресах: <see langword="null"/> — без ограничения.
        /// </summary>
        public int? AddressCapacity { get; }

        /// <summary>
        /// Занято адресов: выход модуля и адреса сигналов.
        /// </summary>
        public int AddressesTaken { get; }

        /// <summary>
        /// Адресов сигналов, выделенных разъёму.
        /// </summary>
        public int SignalAddresses { get; }

        /// <summary>
        /// Следующий свободный адрес разъёма.
        /// </summary>
        public string NextAddress { get; }

        /// <summary>
        /// Адресов не хватает: выход модуля плюс адреса сигналов не помещаются в
        /// <see cref="AddressCapacity"/>.
        /// </summary>
        public bool IsOverfull => AddressCapacity is int capacity && AddressesTaken > capacity;

        /// <summary>
        /// Разъём перегружен: адресов не хватает либо сигналу не достался адрес.
        /// </summary>
        public bool IsOverloaded => IsOverfull || Signals.Any(signal => signal.LacksAddress);

        /// <summary>
        /// В разъёме нет сигналов.
        /// </summary>
        public bool IsFree => Signals.IsEmpty;

        /// <summary>
        /// Разъём несёт сигнал по роду его устройства.
        /// </summary>
        public bool Accepts(TSignal signal) => Id > 0 && Kind.Takes(signal.Connection.ConnectionType());

        /// <summary>
        /// Устройство уже в разъёме.
        /// </summary>
        public bool Holds(DeviceKey device) => Signals.Any(placed => placed.Signal.DeviceKey == device);

        /// <summary>
        /// В разъёме хватит места под <paramref name="addresses"/> адресов.
        /// </summary>
        public bool HasRoomFor(int addresses)
            => TakesMany ? AddressCapacity is not int capacity || AddressesTaken + addresses <= capacity : IsFree;

        /// <summary>
        /// В разъёме хватит места под <paramref name="signal"/>.
        /// </summary>
        public bool HasRoomFor(TSignal signal)
            => TakesMany && Holds(signal.DeviceKey) || HasRoomFor(signal.Addresses());
    }
}
