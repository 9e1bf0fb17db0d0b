/*
 * Forwards module picking to the data source's Pick, passing the tables and both delegates
 * unchanged, with no logic of its own.
 */
using System.Collections.Immutable;
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

public static class ModulePicker
{
    public static DbOpsDevice? PickModule(this IDataSource dataSource, ImmutableArray<Type> tables, Func<DbOpsDevice, bool> fits, Action<DbOpsDevice> prepareNew)
    {
        return dataSource.Pick(tables, fits, prepareNew);
    }
}
