/*
 * Stores an ASU sensor in a DataSource, saves it to a temporary XML file, loads it back and checks
 * its fields and the visibility of its temperature-only characteristic. Another test checks
 * null-text rejection for a non-temperature sensor. NumberedMark is tested with a formula mapping
 * n to "A-" plus n: formatting, parsing and choosing the next free number.
 */
using System;
using System.IO;
using System.Linq;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Marking;
using Xunit;

namespace Prisarix.Tests
{
    /// <summary>
    /// ASU object library (Prisarix.ObjectLib.ASU.Db): catalogue devices stored and read back; position marks.
    /// </summary>
    public sealed class AsuDbTests
    {
        [Fact]
        public void SensorIsStoredAndReadBackWithItsKind()
        {
            var db = new DataSource(new[] { typeof(DbAsuSensor) }, 1);
            IDataObject row = db.DataTypedSources[typeof(DbAsuSensor)].AddNewDataObject();
            var sensor = (DbAsuSensor)row.Object;
            // A new row's sensor starts with the Temperature kind.
            Assert.Equal(AsuSensorKind.Temperature, sensor.SensorKind);
            sensor.DbName = "ТСМ-50";
            sensor.StaticCharacteristic = "50М";
            // The edited sensor is written back to its row before the file is saved.
            row.SaveObject(sensor);

            // A unique temporary file, deleted in the finally block even when an assertion fails.
            string path = Path.Combine(Path.GetTempPath(), $"asu-{Guid.NewGuid():N}.xml");
            try
            {
                DataSourceFile.Save(db, path);
                var loaded = (DbAsuSensor)DataSourceFile.Load(path, new[] { typeof(DbAsuSensor) })
                    .DataTypedSources[typeof(DbAsuSensor)].DataObjects.Single().Object;

                Assert.Equal("ТСМ-50", loaded.DbName);
                Assert.Equal("50М", loaded.StaticCharacteristic);
                // The characteristic is visible for a Temperature sensor, the kind it kept after
                // loading.
                Assert.True(new SensorMeasuresTemperature(loaded).Visible);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void SensorRejectsNullTextAndHidesCharacteristicForOtherKinds()
        {
            var sensor = new DbAsuSensor { SensorKind = AsuSensorKind.Level };

            // ThrowsAny accepts ArgumentException or any type derived from it.
            Assert.ThrowsAny<ArgumentException>(() => sensor.OperatingPrinciple = null!);
            Assert.False(new SensorMeasuresTemperature(sensor).Visible);
        }

        [Fact]
        public void MarkNumbersFollowTheFormula()
        {
            var mark = new NumberedMark(n => "A-" + n);

            Assert.Equal("A-3", mark.Of(3));
            // The test expects a lower-case prefix to be read, and a zero-padded number to give
            // null.
            Assert.Equal(7, mark.NumberIn("a-7"));
            Assert.Null(mark.NumberIn("A-007"));
            // A-2 and A-4 match the formula and B-9 does not, so the next number is 4 + 1 = 5;
            // with no marks it is 1.
            Assert.Equal(5, mark.Next(new[] { "A-2", "A-4", "B-9" }));
            Assert.Equal(1, mark.Next(Array.Empty<string>()));
        }
    }
}
