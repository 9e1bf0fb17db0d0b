/*
 * Stores a pipe that points at a pressure-loss table. After a file save and load, the pipe's
 * sizes, material and table, including the table's rows, must come back. Also runs the database
 * converters on a freshly saved pipe. The outer diameter is filled in from bore and wall only for
 * the older version number.
 */
using System;
using System.IO;
using System.Linq;
using Prisarix.Data;
using Prisarix.PipingDB.CalcData;
using Prisarix.WS.DbObjects;
using Xunit;

namespace Prisarix.Tests
{
    /// <summary>
    /// Piping library (Prisarix): pipe records and their loss tables in the database; the database converters.
    /// </summary>
    public sealed class PipeDatabaseTests
    {
        /// <summary>
        /// Both tables are created, so the pipe's loss-table reference has a stored record to point
        /// at.
        /// </summary>
        private static readonly Type[] PipeTypes = { typeof(DbPipe), typeof(DbPipePreassureLoss) };

        public PipeDatabaseTests()
        {
            PipingTestData.RegisterPipeKindService();
        }

        [Fact]
        public void PipeWithLossTableIsStoredAndReadBack()
        {
            var db = new DataSource(PipeTypes, 30);
            IDataObject tableRow = db.DataTypedSources[typeof(DbPipePreassureLoss)].AddNewDataObject();
            var table = (DbPipePreassureLoss)tableRow.Object;
            table.DbName = "Сталь";
            table.List.Add(new DbPipePreassureLossRow { Diameter = 25, Temperature = 95, CoolandFlow = 100, Velocity = 0.1, PreasureLoss = 2 });
            tableRow.SaveObject(table);

            IDataObject pipeRow = db.DataTypedSources[typeof(DbPipe)].AddNewDataObject();
            var pipe = (DbPipe)pipeRow.Object;
            pipe.Diameter = 25;
            pipe.WallThickness = 3.2;
            pipe.PipeMaterial = WsPipeMaterial.Cooper;
            // The pipe is saved after the table it refers to.
            pipe.PipePreassureLoss = table;
            pipeRow.SaveObject(pipe);

            string path = Path.Combine(Path.GetTempPath(), $"pipes-{Guid.NewGuid():N}.xml");
            try
            {
                DataSourceFile.Save(db, path);
                DataSource loaded = DataSourceFile.Load(path, PipeTypes);
                var loadedPipe = (DbPipe)loaded.DataTypedSources[typeof(DbPipe)].DataObjects.Single().Object;

                Assert.Equal(25, loadedPipe.Diameter);
                Assert.Equal(3.2, loadedPipe.WallThickness);
                Assert.Equal(WsPipeMaterial.Cooper, loadedPipe.PipeMaterial);
                Assert.Equal("Сталь", loadedPipe.PipePreassureLoss.DbName);
                // The table was filled through List and is checked through Rows, and both show the
                // same single row.
                Assert.Equal(0.1, loadedPipe.PipePreassureLoss.Rows.Single().Velocity);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void OnlyAnOldBaseGetsOuterDiameterFromBoreAndWall()
        {
            // Version 20 gives 20 + 2 × 2.5 = 25, while version 21 leaves the zero outer diameter
            // untouched.
            Assert.Equal(25, OuterDiameterAfterConverters(20));
            Assert.Equal(0, OuterDiameterAfterConverters(21));
        }

        private static double OuterDiameterAfterConverters(int baseVersion)
        {
            var db = new DataSource(PipeTypes, baseVersion);
            IDataObject row = db.DataTypedSources[typeof(DbPipe)].AddNewDataObject();
            var pipe = (DbPipe)row.Object;
            pipe.Diameter = 20;
            pipe.WallThickness = 2.5;
            // The outer diameter is cleared first, so any nonzero result can only come from a
            // converter.
            pipe.OutDiameter = 0;
            row.SaveObject(pipe);

            db.RunConverters();

            // The row's object is read again after the converters run, instead of reusing the
            // local pipe.
            return ((DbPipe)row.Object).OutDiameter;
        }
    }
}
