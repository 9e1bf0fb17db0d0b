/*
 * Loads the data-definition assemblies, then touches a type from the server data provider so its
 * assembly gets loaded as well.
 */
using System.Diagnostics;
using Eldeza.AssembliesLoader;
using Eldeza.Collaboration.ServerDataProvider;

namespace Eldeza.Collaboration.Server
{
    internal static class AssembliesLoader
    {
        #region Methods

        internal static void LoadAll()
        {
            DataDefinitionAssembliesLoader.LoadAll();
            Trace.WriteLine(typeof(IConcurrentProjectsProvider).Assembly); // Это нужно для того, чтобы загружалась сборка
        }

        #endregion
    }
}
