/*
 * Roslyn incremental generator that gathers class declarations accepted by a transform, pairs them
 * with the compilation and passes both to Execute. GenerateSourceText turns one class into proxy
 * source through an interceptor and reformats it by reparsing.
 */
using Eldeza.Interceptors.Proxy.Generation.Emitters;
using Eldeza.Interceptors.Proxy.Generation.Interceptors;
using Eldeza.Interceptors.Proxy.Generation.Utils;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Text;
using Prisarix.Extensions;
using Guard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using SyntaxTree = Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree;

namespace Eldeza.Interceptors.Proxy.Generation;

/// <summary>Generates interceptor proxies for interceptable classes.</summary>
[Generator]
public partial class InterceptorsProxyGenerator : IIncrementalGenerator
{
    public void Initialize(IncrementalGeneratorInitializationContext context)
    {
        // The transform yields null for classes that are not interceptable, and the pipeline drops
        // those.
        var provider = GetClassDeclarationValueProvider(context, transform: (syntaxContext, _) =>
        {
            return GetInterceptableClassOrNull(syntaxContext);
        });

        context.RegisterSourceOutput(provider, Execute);
    }

    private static IncrementalValueProvider<(HashSet<ClassDeclarationSyntax>, Microsoft.CodeAnalysis.Compilation)>
        GetClassDeclarationValueProvider(
        IncrementalGeneratorInitializationContext context,
        Func<GeneratorSyntaxContext, CancellationToken, ClassDeclarationSyntax?> transform)
    {
        // Collect gathers every surviving declaration into one array so the output step sees the
        // whole set at once; the HashSet removes duplicate nodes and Combine attaches the current
        // compilation.
        return context.SyntaxProvider
                .CreateSyntaxProvider(
                    predicate: (node, _) => node is ClassDeclarationSyntax,
                    transform: transform)
                .Where(syntax => syntax is not null)
                .Select((syntax, _) => syntax)
                .Collect()
                .Select((array, _) => new HashSet<ClassDeclarationSyntax>(array!))
            .Combine(context.CompilationProvider);
    }

    private static Microsoft.CodeAnalysis.Text.SourceText GenerateSourceText(
        ClassDeclarationSyntax classDeclaration,
        SemanticModel semanticModel,
        IInterceptor interceptor)
    {
        var builder = new StringBuilder();

        interceptor.EmitClass(builder, classDeclaration, semanticModel);

        // Emitters append raw text with loose spacing, so the text is reparsed and
        // NormalizeWhitespace rewrites indentation and spacing before output.
        var normalizedSyntaxTree = SyntaxTree
            .ParseText(builder.ToString())
            .GetRoot()
            .NormalizeWhitespace();

        // Encoding.Default becomes the encoding recorded on the returned SourceText.
        return normalizedSyntaxTree.GetText(Encoding.Default);
    }
}
