/*
 * Checks that RegisteredTypesProviderGenerator fills the partial CreateProvider method of a sample
 * RegisteredTypes class when the assembly declares a TypesRegistryHead. The compiled source
 * declares the attribute types itself, marks IContract as collected for the set "Api" and
 * implements it in Participant. The test loads the compiled assembly, calls Create by reflection,
 * and expects a provider whose only assembly is that same one.
 */
using System.Linq;
using Eldeza.Core.Container;
using Eldeza.DeliveryGuards.Generation;
using Xunit;

namespace Eldeza.Generators.Tests;

public sealed class DeliveryGuardsTests
{
    [Fact]
    public void A_declared_registry_head_gets_a_types_provider_over_the_assemblies_of_its_set()
    {
        const string source = """
            using Eldeza.Core.Container;
            using Prisarix.Common.CodeConventions.Attributes;
            [assembly: TypesRegistryHead("Api", TypesRegistryComposition.Closure)]
            namespace Prisarix.Common.CodeConventions.Attributes
            {
                public enum TypesRegistryComposition { Marked, Closure }
                public sealed class TypesRegistryHeadAttribute(string setName, TypesRegistryComposition composition) : System.Attribute { }
            }
            namespace Eldeza.Sample
            {
                [ReflectionCollectedContract("Api")] public interface IContract { }
                public sealed class Participant : IContract { }
                static partial class RegisteredTypes
                {
                    static partial void CreateProvider(ref IEldezaTypesProvider? provider);
                    public static IEldezaTypesProvider? Create() { IEldezaTypesProvider? provider = null; CreateProvider(ref provider); return provider; }
                }
            }
            """;

        var (output, result) = GeneratorRun.Run(new RegisteredTypesProviderGenerator(), source, "Eldeza.Sample");

        Assert.Empty(result.Diagnostics);
        var assembly = GeneratorRun.Load(output);
        var provider = (IEldezaTypesProvider)assembly.GetType("Eldeza.Sample.RegisteredTypes")!.GetMethod("Create")!.Invoke(null, null)!;
        // The contract and its participant both live in this one assembly, so with the Closure
        // composition the provider lists that assembly once and nothing else.
        Assert.Equal(new[] { assembly }, provider.Assemblies.ToArray());
    }
}
