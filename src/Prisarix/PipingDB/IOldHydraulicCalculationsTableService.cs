using Prisarix.Data;
using Prisarix.PipingDB.CalcData;
using Prisarix.Reflection;
using Prisarix.WS.Model;

namespace Prisarix.PipingDB
{
    /// <summary>
    /// Сервис создания таблиц типов труб и арматуры из данных предыдущей версии на данном компьютере
    /// </summary>
    public interface IOldHydraulicCalculationsTableService
    {
        /// <summary>
        /// Writes the pipe-kind and fixture tables into the given data source.
        /// </summary>
        void CreateDefaultHydraulicTables(IDataSource dataSource);
    }

}
