/*
 * Compiles one source text with the latest C# version and nullable checks enabled, runs a
 * generator over it, and returns both the updated compilation and the run result. Tests use the
 * run result to check generated trees and diagnostics, or pass the compilation to Load. Load emits
 * into memory, fails the test with the emit diagnostics if errors remain, and loads the bytes as a
 * new assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Xunit;

namespace Eldeza.Generators.Tests;

/// <summary>Runs a generator on one source, compiled against the runtime and Eldeza.Core.</summary>
internal static class GeneratorRun
{
    public static (Compilation Output, GeneratorDriverRunResult Result) Run(ISourceGenerator generator, string source, string assemblyName = "Sample")
    {
        // The generator assemblies hold their own copy of Guard, so only Eldeza.Core's is referenced.
        var references = ((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")!)
            .Split(Path.PathSeparator)
            .Where(path => !Path.GetFileName(path).StartsWith("Eldeza.", StringComparison.Ordinal)
                           || Path.GetFileName(path) == "Eldeza.Core.dll")
            .Select(path => MetadataReference.CreateFromFile(path));
        var compilation = CSharpCompilation.Create(assemblyName,
            new[] { CSharpSyntaxTree.ParseText(source, new CSharpParseOptions(LanguageVersion.Latest)) },
            references,
            new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary, nullableContextOptions: NullableContextOptions.Enable));
        // The discarded out value holds the diagnostics the generator reported, which can also be
        // read from the run result returned next.
        var driver = CSharpGeneratorDriver.Create(generator).RunGeneratorsAndUpdateCompilation(compilation, out var output, out _);
        return (output, driver.GetRunResult());
    }

    public static Assembly Load(Compilation compilation)
    {
        using var stream = new MemoryStream();
        var emitted = compilation.Emit(stream);
        Assert.True(emitted.Success, string.Join("\n", emitted.Diagnostics));
        return Assembly.Load(stream.ToArray());
    }
}
