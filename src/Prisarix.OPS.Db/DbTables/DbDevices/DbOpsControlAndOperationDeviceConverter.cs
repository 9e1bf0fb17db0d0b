/*
 * Normalizes stored control-and-operation devices. For each data object holding a
 * DbOpsControlAndOperationDevice, the annunciator's maximum duty and fire currents are raised to
 * at least the device's own duty and fire currents. The object is saved back only when either
 * value changed. Other objects are skipped, and a null source or a null data object throws.
 */
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.Platform;
using Prisarix.Reflection;

namespace Prisarix.OPS.Db.DbTables.DbDevices;

public sealed class DbOpsControlAndOperationDeviceConverter : IDbConverter
{
    public void Convert(IDataTypedSource dataTypedSource)
    {
        Guard.ThrowIf.Argument.IsNull(dataTypedSource);
        foreach (IDataObject dataObject in dataTypedSource.DataObjects)
        {
            Guard.ThrowIf.Variable.IsNull(dataObject);
            if (dataObject.Object is not DbOpsControlAndOperationDevice dbUcpuRegulatorRemoteDev)
            {
                continue;
            }
            // Example: DutyCurrent 0.3 with MaxDutyCurrentOfAnnunciator 0.2 raises the maximum to
            // 0.3 and marks the object dirty, while equal or lower currents leave it untouched and
            // unsaved.
            bool isDirty = false;
            if (dbUcpuRegulatorRemoteDev.DutyCurrent > dbUcpuRegulatorRemoteDev.MaxDutyCurrentOfAnnunciator)
            {
                dbUcpuRegulatorRemoteDev.MaxDutyCurrentOfAnnunciator = dbUcpuRegulatorRemoteDev.DutyCurrent;
                isDirty = true;
            }
            if (dbUcpuRegulatorRemoteDev.FireCurrent > dbUcpuRegulatorRemoteDev.MaxFireCurrentOfAnnunciator)
            {
                dbUcpuRegulatorRemoteDev.MaxFireCurrentOfAnnunciator = dbUcpuRegulatorRemoteDev.FireCurrent;
                isDirty = true;
            }
            if (isDirty)
            {
                dataObject.SaveObject(dbUcpuRegulatorRemoteDev);
            }
        }
    }
    public int PriorityLevel => 1;
}
