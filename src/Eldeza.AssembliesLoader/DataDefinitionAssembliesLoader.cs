/*
 * Loads the data-definition assemblies by touching one type from each and tracing its assembly
 * name, then hands off to the type-definition loader.
 */
using Eldeza.Collaboration.Serialization;
using Eldeza.DataStream.Implementation;
using Eldeza.ModelsRepository.DataProvider.Serialization.Implementation;
using System.Diagnostics;

namespace Eldeza.AssembliesLoader
{
    public static class DataDefinitionAssembliesLoader
    {
        public static void LoadAll()
        {
            Trace.WriteLine(typeof(IStreamOpener).Assembly);

            Trace.WriteLine(typeof(IBranchesSerializer).Assembly);

            Trace.WriteLine(typeof(ConcurrentCustomTypeSerializerFactory).Assembly);

            // Called last, so a single call here loads both sets of assemblies.
            TypeDefinitionAssembliesLoader.LoadAll();
        }
    }
}
