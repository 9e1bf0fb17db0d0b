/*
 * Walks every data object and looks at each contact train provider. When its first train item has
 * no positive TrainId, gives all of its train items ids and saves the kit. Providers with no train
 * items are skipped.
 */
using Prisarix.Data;
using Prisarix.Reflection;

namespace Prisarix.OPS.Db.DbTables.TrainDevices
{
    /// <summary>
    /// Необходимо для работы старых схем, где при добавлении линка ему не присваивался TrainId
    /// </summary>
    public sealed class DbTrainIdCreator : IDbConverter
    {
        public void Convert(IDataTypedSource dataTypedSource)
        {
            foreach (var dataObj in dataTypedSource.DataObjects)
            {
                if (dataObj.Object is DbContactTrainProvider kit)
                {
                    var links = kit.GetChildren<DbOpsTrainKitItem>();
                    if (links.Count == 0 || (links[0].TrainId > 0))
                        continue;

                    foreach (var train in links)
                    {
                        // Each call sees the ids set before it, so items that all start at 0 get
                        // 1, 2, 3.
                        train.TrainId = kit.GetNextTrainId();
                    }

                    dataObj.SaveObject(kit);
                }
            }
        }

        public int PriorityLevel => 1;
    }
}
