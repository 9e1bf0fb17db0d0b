/*
 * Plugs OPS links into contact kits. Initialize registers this component as
 * DbContactTrainProvider's static resolver. AddTrainClick then lets the user pick a DbOpsLink,
 * wraps it as a new kit child and renumbers the kit's train items.
 */
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.OPS
{
    /// <summary>
    /// Добавляет OPS-линки (<see cref="DbOpsLink"/>) в набор контактов
    /// как элементы <see cref="DbOpsTrainKitItem"/>.
    /// </summary>
    [Component]
    public sealed class OpsTrainKitItemResolver : CwComponent, IOpsTrainKitItemResolver
    {
        /// <inheritdoc />
        public override void Initialize()
        {
            DbContactTrainProvider.TrainResolver = this;
        }

        /// <inheritdoc />
        public void AddTrainClick(MenuItemClickEventArgs eventArgs, DbContactTrainProvider kit)
        {
            var link = kit.DataSource.UserSelect(typeof(DbOpsLink));
            // A cancelled selection adds nothing and skips renumbering.
            if (link is null)
            {
                return;
            }

            AddTrain(link.Object, kit);
            RenumberLinks(kit);
        }

        /// <inheritdoc />
        public DbKitItem AddTrain(object obj, DbContactTrainProvider kit)
        {
            var trainKitItem = new DbOpsTrainKitItem();
            // Any other object still produces an item that is appended to the kit, but without a
            // name, a socket or numbering before the add.
            if (obj is DbOpsLink newLink)
            {
                trainKitItem.TrainName = newLink.DbName;
                trainKitItem.DbSlotSocket = newLink;
                // Numbering runs before the item joins Children.
                kit.NumberBeforeAdding(trainKitItem);
            }

            kit.Children.Add(trainKitItem);

            return trainKitItem;
        }

        /// <inheritdoc />
        public void RenumberLinks(DbContactTrainProvider kit)
        {
            kit.GetChildren<DbOpsTrainKitItem>().Renumber();
        }
    }
}
