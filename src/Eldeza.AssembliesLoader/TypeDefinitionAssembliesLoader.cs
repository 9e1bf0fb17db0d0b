/*
 * Resolving typeof(...).Assembly for one type per library makes the runtime load that library.
 * Each loaded assembly's name goes to the trace listeners.
 */
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.ObjectsClassification;
using System.Diagnostics;

namespace Eldeza.AssembliesLoader
{
    public static class TypeDefinitionAssembliesLoader
    {
        public static void LoadAll()
        {
            // Trace calls, including their arguments, compile only when TRACE is defined, so the
            // loads happen only in such builds.
            Trace.WriteLine(typeof(IConcurrentTypeDefinitionSchema).Assembly);

            Trace.WriteLine(typeof(ObjectsClassification.Classification).Assembly);

            Trace.WriteLine(typeof(PipeProfileType).Assembly);

            Trace.WriteLine(typeof(VentilationSystemType).Assembly);

            Trace.WriteLine(typeof(ProductKind).Assembly);

            Trace.WriteLine(typeof(ConnectionPointTag).Assembly);
        }
    }
}
