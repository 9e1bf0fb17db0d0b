/*
 * Template unit backed by a catalog controller; the template uses it as a link's receiving device
 * and takes its ports from the controller's connections.
 */
using System.Collections.Immutable;

using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Db.DbTables.DbDevices;   // DbOpsController

using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Kinds;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates
{
	/// <summary>
	/// Контроллер эталонного АСУ ТП, описанный прибором, выбранным из каталога.
	/// </summary>
	[Studio.Reflection.ItemSerializable(Name = "AsuNodeTemplateController")]
	public sealed class DbAsuNodeTemplateController : DbAsuNodeTemplateUnit
	{
		/// <summary>
		/// Выбранный из каталога контроллер.
		/// </summary>
		public DbOpsController Device => CatalogDevice as DbOpsController;


		internal override DbAsuNodeTemplateUnit HolderIn(DbAsuNodeTemplate template)
		{
			// A controller takes signals itself, so HolderOf resolves a link into it to the
			// controller itself.
			return this;
		}

		internal override CabinetDeviceKind KindStandingAmong(ImmutableArray<DbAsuNodeTemplateUnit> units)
		{
			// With no catalog controller chosen, the unit has no standing kind.
			return Device == null ? null : ControllerKind.Instance;
		}

		internal override ImmutableArray<DbOpsTrainKitItem> PortsIn(DbAsuNodeTemplate template)
		{
			// With no controller, the array is empty, so PortLabelOf returns an empty label.
			return Device?.Connections() ?? ImmutableArray<DbOpsTrainKitItem>.Empty;
		}
	}
}
