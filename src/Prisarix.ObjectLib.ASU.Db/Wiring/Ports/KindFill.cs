using System.Collections.Immutable;

using Prisarix.ObjectLib.ASU.Db.Signals;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Ports
{
    /// <summary>
    /// Загрузка разъёмов одного вида.
    /// </summary>
    public sealed class KindFill<TSignal> where TSignal : struct, IUnitSignal
    {
        internal KindFill(PortKind kind, ImmutableArray<DevicePort<TSignal>> ports, ImmutableArray<TSignal> unplaced)
        {
            Guard.ThrowIf.Argument.IsNull(kind, nameof(kind));

            Kind = kind;
            Ports = ports;
            Unplaced = unplaced;
            // Placed signals come in port order, with unplaced ones last.
            Signals = ports.SelectMany(port => port.Signals.Select(placed => placed.Signal)).Concat(unplaced).ToImmutableArray();
        }

        /// <summary>
        /// Вид разъёмов: типовой вид либо условный.
        /// </summary>
        public PortKind Kind { get; }

        /// <summary>
        /// Разъёмы вида.
        /// </summary>
        public ImmutableArray<DevicePort<TSignal>> Ports { get; }

        /// <summary>
        /// Сигналы, которым не нашлось разъёма.
        /// </summary>
        public ImmutableArray<TSignal> Unplaced { get; }

        /// <summary>
        /// Все сигналы вида по порядку.
        /// </summary>
        public ImmutableArray<TSignal> Signals { get; }

        /// <summary>
        /// Разъёмов вида.
        /// </summary>
        public int Capacity => Ports.Length;

        /// <summary>
        /// Занятых разъёмов плюс неразмещённых сигналов.
        /// </summary>
        public int Used => Ports.Count(port => !port.IsFree) + Unplaced.Length;

        /// <summary>
        /// Свободных разъёмов.
        /// </summary>
        public int Free => Ports.Count(port => port.IsFree);

        /// <summary>
        /// Вида не хватает.
        /// </summary>
        public bool IsOverloaded => !Unplaced.IsEmpty || Ports.Any(port => port.IsOverloaded);
    }
}
