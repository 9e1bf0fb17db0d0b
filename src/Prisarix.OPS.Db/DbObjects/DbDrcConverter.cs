/*
 * Walks every data object and throws if one is not a DbContactTrainProvider. For each one that is
 * also a control device with slot sockets, it adds every socket link as a train, renumbers the
 * links, empties the sockets and saves the object.
 */
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.Interfaces;

namespace Prisarix.OPS.Db.DbObjects
{
	public class DbDrcConverter : IDbConverter
	{
		public void Convert(IDataTypedSource dataTypedSource)
		{
			foreach (var dataObject in dataTypedSource.DataObjects)
			{
				if (dataObject.Object is not DbContactTrainProvider contactTrainProvider)
				{
					throw new System.Exception();
				}

				if (contactTrainProvider is not IDbControlDevice { DbSlotSockets.Count: not 0 } dbControlDevice)
				{
					continue;
				}

				foreach (DbOpsLink link in dbControlDevice.DbSlotSockets)
				{
					contactTrainProvider.AddTrain(link);
				}

				contactTrainProvider.RenumberLinks();
				dbControlDevice.DbSlotSockets.Clear();
				dataObject.SaveObject(contactTrainProvider);
			}
		}

		public int PriorityLevel => 1;
	}
}
