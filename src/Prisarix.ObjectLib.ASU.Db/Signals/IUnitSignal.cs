using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ObjectLib.ASU.Db.Signals;

/// <summary>
///   Сигнал, связанный с устройством в комплексе.
/// </summary>
public interface IUnitSignal
{

	/// <summary>
	///   Устройство, с которым связан сигнал, если нет, то <see langword="null" />.
	/// </summary>
	IDbObject? Device { get; }

	/// <summary>
	///   Идентификатор позиции устройства в комплексе.
	/// </summary>
	public DeviceKey DeviceKey { get; }

	/// <summary>
	///   Связь устройства с сигналом в комплексе, по которому она идёт.
	/// </summary>
	DbOpsTrainKitItem? Connection { get; }
}
