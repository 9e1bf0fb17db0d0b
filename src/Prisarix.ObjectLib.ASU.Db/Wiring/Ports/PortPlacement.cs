using System.Collections.Immutable;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.ObjectLib.ASU.Db.Signals;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

/// <summary>
///   Раскладывает связи по портам.
/// </summary>
/// <typeparam name="TSignal">Сигнал устройства в комплексе.</typeparam>
/// <param name="connections">Связи сигналов в комплексе.</param>
/// <param name="links">Связи, которые нужно разложить по портам.</param>
/// <param name="sharing">Можно ли класть сигналы в общий порт.</param>
/// <returns>Раскладка сигналов по портам.</returns>
public delegate PortFill<TSignal> PortPlacement<TSignal>(ImmutableArray<DbOpsTrainKitItem> connections, ImmutableArray<PortLink<TSignal>> links, PortSharing sharing)
	where TSignal : struct, IUnitSignal;
