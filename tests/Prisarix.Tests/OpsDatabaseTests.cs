/*
 * Works with OPS links and controllers held in a DataSource. A link's name, type and voltage
 * survive a file save and load. Its category and connection type follow from its link type and
 * electrical type. Each line added to a device gets a number counted per link type and an id
 * counted across the whole device. Lines saved with a device come back tied to the link they were
 * made from. OpsLinkRules builds address lists that skip forbidden values and prints them with
 * consecutive runs collapsed.
 */
using System;
using System.IO;
using System.Linq;
using Prisarix.Data;
using Prisarix.OPS;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Db.Enums;
using Xunit;

namespace Prisarix.Tests
{
    /// <summary>
    /// OPS database (Prisarix.OPS.Db): link records stored and read back; links placed by their own rules;
    /// lines (trains) of a device numbered per link type.
    /// </summary>
    public sealed class OpsDatabaseTests
    {
        [Fact]
        public void LinkIsStoredAndReadBack()
        {
            // The loader below gets the same two types, so both tables exist again after loading.
            var db = new DataSource(new[] { typeof(DbOpsLink), typeof(DbOpsInterfaceType) }, 1);
            IDataObject row = db.DataTypedSources[typeof(DbOpsLink)].AddNewDataObject();
            var link = (DbOpsLink)row.Object;
            link.DbName = "RS-485";
            link.LinkType = OpsLinkTypeEnum.INTERFACE;
            link.Voltage = 24;
            row.SaveObject(link);

            string path = Path.Combine(Path.GetTempPath(), $"ops-{Guid.NewGuid():N}.xml");
            try
            {
                DataSourceFile.Save(db, path);
                var loaded = (DbOpsLink)DataSourceFile.Load(path, new[] { typeof(DbOpsLink), typeof(DbOpsInterfaceType) })
                    .DataTypedSources[typeof(DbOpsLink)].DataObjects.Single().Object;

                Assert.Equal("RS-485", loaded.DbName);
                Assert.Equal(OpsLinkTypeEnum.INTERFACE, loaded.LinkType);
                Assert.Equal(24, loaded.Voltage);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void LinkCategoryFollowsItsLinkType()
        {
            var bus = new DbOpsLink { LinkType = OpsLinkTypeEnum.BUS };
            var input = new DbOpsLink { LinkType = OpsLinkTypeEnum.POWER, ElLinkType = ElLinkTypeEnum.INPUT };

            Assert.Equal("Шины", bus.Category);
            // A power link with the input subtype gives a two-level category joined by a
            // backslash, and it connects by cable.
            Assert.Equal("Питание\\Вход", input.Category);
            Assert.Equal(OpsSlotSocketConnectionType.Cable, input.ConnectionType);
        }

        [Fact]
        public void DeviceLinesAreNumberedPerLinkType()
        {
            var resolver = new OpsTrainKitItemResolver();
            // The resolver is initialized before any line is added to a device, and the storing
            // test below does the same.
            resolver.Initialize();
            var device = new DbOpsController();
            var bus = new DbOpsLink { DbName = "Шина", LinkType = OpsLinkTypeEnum.BUS };
            var port = new DbOpsLink { DbName = "Порт", LinkType = OpsLinkTypeEnum.PORT };

            var first = (DbOpsTrainKitItem)device.AddTrain(bus);
            var second = (DbOpsTrainKitItem)device.AddTrain(bus);
            var third = (DbOpsTrainKitItem)device.AddTrain(port);

            // Number restarts for each link type: the two buses are 1 and 2, and the first port is
            // 1 again. TrainId keeps counting across all three lines.
            Assert.Equal(new[] { 1, 2, 1 }, new[] { first.Number, second.Number, third.Number });
            Assert.Equal(new[] { 1, 2, 3 }, new[] { first.TrainId, second.TrainId, third.TrainId });
            // Every added line also becomes a child of the device.
            Assert.Equal(3, device.GetChildren<DbOpsTrainKitItem>().Count);
        }

        [Fact]
        public void DeviceLinesAreStoredAndReadBackWithTheirLinks()
        {
            new OpsTrainKitItemResolver().Initialize();
            var types = new[] { typeof(DbOpsController), typeof(DbOpsLink), typeof(DbOpsInterfaceType) };
            var db = new DataSource(types, 1);
            IDataObject linkRow = db.DataTypedSources[typeof(DbOpsLink)].AddNewDataObject();
            var link = (DbOpsLink)linkRow.Object;
            link.DbName = "Шина";
            link.LinkType = OpsLinkTypeEnum.BUS;
            // The link row is saved before any device lines that point to it are added.
            linkRow.SaveObject(link);
            IDataObject deviceRow = db.DataTypedSources[typeof(DbOpsController)].AddNewDataObject();
            var device = (DbOpsController)deviceRow.Object;
            device.AddTrain(link);
            device.AddTrain(link);
            deviceRow.SaveObject(device);

            string path = Path.Combine(Path.GetTempPath(), $"opsdev-{Guid.NewGuid():N}.xml");
            try
            {
                DataSourceFile.Save(db, path);
                var loaded = (DbOpsController)DataSourceFile.Load(path, types)
                    .DataTypedSources[typeof(DbOpsController)].DataObjects.Single().Object;
                var trains = loaded.GetChildren<DbOpsTrainKitItem>();

                Assert.Equal(2, trains.Count);
                Assert.Equal(new[] { 1, 2 }, trains.Select(t => t.Number).ToArray());
                // Both loaded lines lead back to the single stored link, checked here by its name.
                Assert.All(trains, t => Assert.Equal("Шина", t.DbSlotSocket.DbName));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void AddressesSkipForbiddenOnesAndPrintAsRanges()
        {
            // Starting at 1, four addresses are taken while 2 and 3 are skipped, giving 1, 4, 5
            // and 6.
            var range = OpsLinkRules.AddressRange(1, 4, new[] { 2, 3 });

            Assert.Equal(new[] { 1, 4, 5, 6 }, range.ToArray());
            // Consecutive addresses collapse into a range with a dash, and separate ones are
            // joined by commas.
            Assert.Equal("1, 4-6", OpsLinkRules.AddressText(range));
            Assert.Equal(90, OpsLinkRules.AddressCapacity(100, 10, 3));
            Assert.Equal(95, OpsLinkRules.AddressCapacity(100, 2, 5));
        }
    }
}
