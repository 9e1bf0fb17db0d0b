/*
 * Loads the type-definition assemblies and, by touching one of its types, the assembly holding
 * OutOfMemoryInformationCreator, so that later reflection scans can find them.
 */
using System.Diagnostics;
using Eldeza.AssembliesLoader;
using Eldeza.Diagnostics;

namespace Eldeza.IfcImportTool.Xbim5
{
    public static class IfcImportExportProcessAssembliesLoader
    {
        public static void LoadAll()
        {
            TypeDefinitionAssembliesLoader.LoadAll();
            Trace.WriteLine(typeof(OutOfMemoryInformationCreator).Assembly);
        }
    }
}
