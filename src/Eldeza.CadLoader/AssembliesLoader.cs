using Prisarix.Extensions;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Eldeza.CadLoader
{
    /// <summary>
    /// Loads Eldeza assemblies in current directory.
    /// </summary>
    internal static class AssembliesLoader
    {
        /// <summary>
        /// Resolved once per process from the loader's own location, so modules are found beside it
        /// regardless of the host's working directory.
        /// </summary>
        private static readonly string CurrentDirectory = Assembly.GetExecutingAssembly().GetDirectory();

        /// <summary>
        /// Any matching file whose path contains this text, in any case, is skipped.
        /// </summary>
        private const string AssemblyPostfix = "Tests"; // skip nunit assemblies
        private const string Pattern = "Eldeza.*.dll";

        /// <summary>
        /// Loads every matching module by file name so the types provider can later see them in the
        /// app domain.
        /// </summary>
        internal static void LoadAll()
        {
            foreach (var assemblyPath in Directory
                .GetFiles(CurrentDirectory, Pattern)
                .Where(f => !f.Contains(AssemblyPostfix, StringComparison.OrdinalIgnoreCase)))
            {
                string? fileName = null;
                try
                {
                    fileName = Path.GetFileName(assemblyPath);
                    Guard.ThrowIf.Variable.IsNull(fileName);
                    // Loaded from its path: a file name is no assembly name, and the host's probing
                    // does not look beside the loader.
                    Assembly.LoadFrom(assemblyPath);
                }
                catch (BadImageFormatException) { /* not .net assembly */ }
                catch (Exception ex)
                {
                    // The error is shown to the user and then rethrown, so the first failing
                    // module stops loading the rest.
                    MessageBox.Show(ex.ToString());
                    throw;
                }
            }
        }
    }
}
