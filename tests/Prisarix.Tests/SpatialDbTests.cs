/*
 * Builds a database of spatial levels, plans, places and rooms, and links a room to a level. After
 * a file save and load, the room must keep its number, contour, row id and level, and the level
 * its name and elevation. The version passed to the constructor must come back too. The other
 * tests check that string fields refuse null, and that rows take consecutive ids and the table's
 * name.
 */
using System;
using System.IO;
using System.Linq;
using Prisarix.Data;
using Prisarix.ObjectLib.Spatial.Db;
using Xunit;

namespace Prisarix.Tests
{
    /// <summary>
    /// Spatial object library (Prisarix.ObjectLib.Spatial.Db): records created in the database, stored to its file, read back.
    /// </summary>
    public sealed class SpatialDbTests
    {
        private static readonly Type[] SpatialTypes =
            { typeof(DbSpatialLevel), typeof(DbSpatialPlan), typeof(DbSpatialPlace), typeof(DbSpatialRoom) };

        [Fact]
        public void LevelAndRoomAreStoredAndReadBackWithTheirLink()
        {
            var db = new DataSource(SpatialTypes, 1);
            IDataObject levelRow = db.DataTypedSources[typeof(DbSpatialLevel)].AddNewDataObject();
            var level = (DbSpatialLevel)levelRow.Object;
            level.Name = "Этаж 1";
            level.Elevation = 3000;
            levelRow.SaveObject(level);

            IDataObject roomRow = db.DataTypedSources[typeof(DbSpatialRoom)].AddNewDataObject();
            var room = (DbSpatialRoom)roomRow.Object;
            // The room holds the level object itself, and after loading that link leads back to
            // the stored level's values.
            room.Level = level;
            room.Number = "101";
            room.Contour = "0,0;6000,0;6000,4000;0,4000";
            roomRow.SaveObject(room);

            string path = Path.Combine(Path.GetTempPath(), $"spatial-{Guid.NewGuid():N}.xml");
            try
            {
                DataSourceFile.Save(db, path);
                DataSource loaded = DataSourceFile.Load(path, SpatialTypes);

                var loadedRoom = (DbSpatialRoom)loaded.DataTypedSources[typeof(DbSpatialRoom)].DataObjects.Single().Object;
                Assert.Equal("101", loadedRoom.Number);
                // The room's row id is kept in the file, so the loaded record has the same DbId.
                Assert.Equal(roomRow.Id, loadedRoom.DbId);
                Assert.Equal("0,0;6000,0;6000,4000;0,4000", loadedRoom.Contour);
                Assert.Equal("Этаж 1", loadedRoom.Level.Name);
                Assert.Equal(3000, loadedRoom.Level.Elevation);
                // The 1 given to the constructor is read back as BranchVersion.
                Assert.Equal(1, loaded.BranchVersion);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void StringFieldsRejectNull()
        {
            var room = new DbSpatialRoom();

            // ThrowsAny also accepts ArgumentNullException or any other subtype of
            // ArgumentException. Contour is only checked for starting as an empty string.
            Assert.ThrowsAny<ArgumentException>(() => room.Number = null!);
            Assert.ThrowsAny<ArgumentException>(() => new DbSpatialLevel().Name = null!);
            Assert.Equal(string.Empty, room.Contour);
        }

        [Fact]
        public void RecordNameAndIdsFollowTheTable()
        {
            var db = new DataSource(SpatialTypes, 0);
            IDataTypedSource levels = db.DataTypedSources[typeof(DbSpatialLevel)];

            IDataObject first = levels.AddNewDataObject();
            IDataObject second = levels.AddNewDataObject();

            // The table name is the record type's name without its leading Db.
            Assert.Equal("SpatialLevel", levels.Name);
            Assert.Equal(first.Id + 1, second.Id);
            Assert.Equal(second.Id, ((DbSpatialLevel)second.Object).DbId);
            // A row refuses to store a record whose type belongs to another table.
            Assert.Throws<ArgumentException>(() => first.SaveObject(new DbSpatialRoom()));
        }
    }
}
