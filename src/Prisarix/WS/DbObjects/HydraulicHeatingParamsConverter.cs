/*
 * Converter that, for data sources with BranchVersion 10 or lower, creates default hydraulic
 * tables through the registered service, and does nothing otherwise.
 */
using Prisarix.Data;
using Prisarix.PipingDB;
using Prisarix.Utils;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// Конвертер с параметрами гидравлического расчета НХТС
    /// </summary>
    public sealed class HydraulicHeatingParamsConverter : IDbConverter
    {
        public void Convert(IDataTypedSource dataTypedSource)
        {
            if (dataTypedSource.DataSource.BranchVersion <= 10)
            {
                // Checked first so ResolveNotNull is reached only when a service is registered;
                // with none, a version 10 source is left unchanged.
                if (!CwPlatform.IsRegistered<IOldHydraulicCalculationsTableService>())
                    return;

                CwPlatform.ResolveNotNull<IOldHydraulicCalculationsTableService>().
                    CreateDefaultHydraulicTables(dataTypedSource.DataSource);
            }
        }

        public int PriorityLevel { get { return 2; } }
    }
}
