using Microsoft.CodeAnalysis;
using Guard;
using System.Linq;

namespace Eldeza.Interceptors.Proxy.Generation.Utils;

/// <summary>Additional methods definition for ThrowIf helper class.</summary>
internal static class ThrowIfExtensions
{
    /// <summary>Whether the compilation has unrecoverable problems.</summary>
    /// <param name="compilation">Compilation to test.</param>
    public static void CompilationHasError(Compilation compilation)
    {
        // Precondition passes only when no diagnostic has Error severity; warnings are allowed.
        ThrowIf.Precondition
            .Failed(!compilation
                .GetDiagnostics()
                .Any(diagnostic => diagnostic.Severity == DiagnosticSeverity.Error),
                "Compilation should not have any errors!");
    }
}
