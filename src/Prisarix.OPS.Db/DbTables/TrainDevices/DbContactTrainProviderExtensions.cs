/*
 * Gives train items under a contact train provider a train id and a number counted per link type.
 * GetNextTrainId returns one more than the largest TrainId, or 1 when there are no train items.
 * NumberBeforeAdding sets that id on a new item, then renumbers the existing children with the new
 * item appended last, so the new item is numbered before it is added.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.OPS.Db.DbTables.TrainDevices
{
    public static class DbContactTrainProviderExtensions
    {
        public static int GetNextTrainId(this DbContactTrainProvider kit)
        {
            var trains = kit.Children.OfType<DbOpsTrainKitItem>().ToList();
            if (!trains.Any())
            {
                return 1;
            }

            return trains.Max(t => t.TrainId) + 1;
        }

        public static void NumberBeforeAdding(this DbContactTrainProvider kit, DbOpsTrainKitItem train)
        {
            Guard.ThrowIf.Argument.IsNull(kit, nameof(kit));

            Guard.ThrowIf.Argument.IsNull(train, nameof(train));

            train.TrainId = kit.GetNextTrainId();
            Renumber(kit.GetChildren<DbOpsTrainKitItem>().Append(train));
        }

        public static void Renumber(this IEnumerable<DbOpsTrainKitItem> trains)
        {
            Guard.ThrowIf.Argument.IsNull(trains, nameof(trains));

            // Each LinkType has its own counter, taken in enumeration order: links BUS, POWER, BUS
            // are numbered 1, 1, 2.
            var dict = new Dictionary<System.Enum, int>();
            foreach (var train in trains)
            {
                var key = train.DbSlotSocket.LinkType;
                if (!dict.TryGetValue(key, out var num))
                    dict.Add(key, num = 1);
                train.Number = num;
                dict[key]++;
            }
        }
    }
}
