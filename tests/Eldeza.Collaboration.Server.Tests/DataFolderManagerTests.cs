/*
 * Checks DataFolderManager built from an in-memory configuration. A null, empty or blank
 * DataFolder setting throws DataFolderException, a relative name is resolved against
 * AppContext.BaseDirectory and the folder is created, and a second manager on the same folder
 * throws until the first is disposed. Each test that makes a folder gives it a GUID-suffixed name
 * and deletes it in finally, so runs neither collide nor leave folders behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Eldeza.Collaboration.ServerDataProvider;
using Microsoft.Extensions.Configuration;
using Xunit;

namespace Eldeza.Collaboration.Server.Tests
{
    /// <summary>
    /// The data folder checks the server's start makes before it registers the manager.
    /// </summary>
    public sealed class DataFolderManagerTests
    {
        /// <summary>
        /// Builds a configuration whose only key is DataFolder, set to the given value, which may
        /// be null.
        /// </summary>
        private static IConfiguration Settings(string? dataFolder) =>
            new ConfigurationBuilder()
                .AddInMemoryCollection(new Dictionary<string, string?> { ["DataFolder"] = dataFolder })
                .Build();

        /// <summary>
        /// Null, empty and whitespace-only values are all expected to fail with a message
        /// containing "not set".
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData("")]
        [InlineData("   ")]
        public void FolderNotSetIsRejected(string? dataFolder)
        {
            var ex = Assert.Throws<DataFolderException>(() => new DataFolderManager(Settings(dataFolder)));
            Assert.Contains("not set", ex.Message);
        }

        [Fact]
        public void RelativeFolderIsMadeBesideTheServer()
        {
            var name = "DataFolderManagerTests-" + Guid.NewGuid().ToString("N");
            // The expected path is the bare name combined with the test's base directory, which is
            // what a relative setting should resolve to.
            var expected = Path.Combine(AppContext.BaseDirectory, name);
            try
            {
                using var manager = new DataFolderManager(Settings(name));

                Assert.Equal(expected, manager.DataFolderPath);
                Assert.True(Directory.Exists(expected));
            }
            finally
            {
                // Recursive delete also removes anything the manager left inside the folder.
                Directory.Delete(expected, recursive: true);
            }
        }

        [Fact]
        public void FolderIsHeldUntilTheManagerIsDisposed()
        {
            var folder = Path.Combine(Path.GetTempPath(), "DataFolderManagerTests-" + Guid.NewGuid().ToString("N"));
            try
            {
                // The first manager is not in a using block so it can be disposed partway through;
                // while it lives, a second manager on the same path must fail.
                var first = new DataFolderManager(Settings(folder));

                var ex = Assert.Throws<DataFolderException>(() => new DataFolderManager(Settings(folder)));
                Assert.Contains("used by another server", ex.Message);

                // Disposing the first manager releases its hold, so the next construction on the
                // same path succeeds and reports the path unchanged.
                first.Dispose();
                using var second = new DataFolderManager(Settings(folder));
                Assert.Equal(folder, second.DataFolderPath);
            }
            finally
            {
                Directory.Delete(folder, recursive: true);
            }
        }
    }
}
