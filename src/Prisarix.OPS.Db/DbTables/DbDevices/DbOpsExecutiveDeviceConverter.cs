/*
 * Migrates stored executive devices from the old system type to a DeviceType reference. For each
 * item whose device still has a SystemTypeOld other than NO, it looks up matching device types in
 * the data source and takes the first one. It then resets SystemTypeOld to NO and saves the
 * object, so a repeated run skips devices it already handled.
 */
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.Reflection;

namespace Prisarix.OPS.Db.DbTables.DbDevices
{
    public class DbOpsExecutiveDeviceConverter : IDbConverter
    {
        public void Convert(IDataTypedSource dataTypedSource)
        {
            foreach (var dataObject in dataTypedSource.DataObjects)
            {
                DbOpsExecutiveDevice currentDevice = ((IItemObject)dataObject).Object as DbOpsExecutiveDevice;
                if ((currentDevice != null) && (currentDevice.SystemTypeOld != OpsSystemType.NO))
                {
                    var trainTypes = DbOpsDeviceType.GetTrainTypes(currentDevice.SystemTypeOld, dataTypedSource.DataSource);
                    if (trainTypes.Count > 0)
                    {
                        // When no type matches, DeviceType keeps its current value. The device is
                        // still marked NO and saved, so the lookup is not retried on the next run.
                        currentDevice.DeviceType = trainTypes[0];
                    }
                    currentDevice.SystemTypeOld = OpsSystemType.NO;
                    ((IItemObject)dataObject).SaveObject(currentDevice);
                }
            }
        }

        public int PriorityLevel
        {
            get
            {
                return 1;
            }
        }
    }
}
