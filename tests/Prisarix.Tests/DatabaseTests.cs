/*
 * Checks two DataSource rules on a database with one table, for spatial levels. Nested begin and
 * end update calls raise a single Updated event, and only when the outermost end is reached. A
 * stored row keeps answering reads of a column until that column is removed from its table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Data;
using Prisarix.ObjectLib.Spatial.Db;
using Xunit;

namespace Prisarix.Tests
{
    /// <summary>
    /// The rules the database rests on: batch updates, old columns, record views.
    /// </summary>
    public sealed class DatabaseTests
    {
        [Fact]
        public void BatchUpdateEndsOnlyAfterTheOutermostEnd()
        {
            var db = new DataSource(new[] { typeof(DbSpatialLevel) }, 0);
            int updated = 0;
            db.Updated += (_, _) => updated++;

            // Two begins need two ends, and the first end only lowers the nesting, so the counter
            // is still zero after it.
            db.BeginUpdateTypedSources();
            db.BeginUpdateTypedSources();
            db.EndUpdateTypedSources();
            Assert.Equal(0, updated);
            db.EndUpdateTypedSources();

            Assert.Equal(1, updated);
            // Calling end with no update open is an error, not a silent no-op.
            Assert.Throws<InvalidOperationException>(() => db.EndUpdateTypedSources());
        }

        [Fact]
        public void OldColumnIsReadableUntilRemoved()
        {
            var db = new DataSource(new[] { typeof(DbSpatialLevel) }, 0);
            IDataTypedSource levels = db.DataTypedSources[typeof(DbSpatialLevel)];
            IDataObject row = levels.AddNewDataObject();
            var level = (DbSpatialLevel)row.Object;
            level.Name = "L";
            row.SaveObject(level);

            Assert.Equal("L", row.GetSqlValue("Name"));
            // Removing the column leaves the row in place, and reading the dropped column
            // afterwards gives null instead of throwing.
            levels.RemoveSqlColumn("Name");

            Assert.Null(row.GetSqlValue("Name"));
            Assert.Same(row, row.As<IItemObject>());
            // Only the types passed to the constructor get a table, so asking for any other type
            // throws.
            Assert.Throws<KeyNotFoundException>(() => db.DataTypedSources[typeof(DbSpatialRoom)]);
        }
    }
}
