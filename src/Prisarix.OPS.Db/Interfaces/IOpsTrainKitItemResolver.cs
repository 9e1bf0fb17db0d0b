using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.Db.Interfaces
{
    /// <summary>
    /// Добавление и нумерация шлейфов (линий) в комплекте устройства.
    /// </summary>
    public interface IOpsTrainKitItemResolver
    {
        /// <summary>
        /// Добавляет шлейф, выбранный пользователем, по команде меню.
        /// </summary>
        void AddTrainClick(MenuItemClickEventArgs eventArgs, DbContactTrainProvider kit);

        /// <summary>
        /// Добавляет шлейф по записи связи.
        /// </summary>
        DbKitItem AddTrain(object obj, DbContactTrainProvider kit);

        /// <summary>
        /// Перенумеровывает шлейфы комплекта.
        /// </summary>
        void RenumberLinks(DbContactTrainProvider kit);
    }
}
