using System.Linq;
using Eldeza.ProductDescriptions.Generation;
using Xunit;

namespace Eldeza.Generators.Tests;

public sealed class ProductDescriptionsGenerationTests
{
    // Stand-ins of the declarations (Eldeza.ModelsRepository.PredefinedFamilies) the generated implementations are written against.
    private const string Declarations = """
        using System;
        using System.Collections.Generic;
        using Eldeza.ModelsRepository.DataProvider;
        using Eldeza.ModelsRepository.PredefinedFamilies;
        using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
        using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
        namespace Eldeza.ModelsRepository.DataProvider { public record struct RepositoryObjectId(int Value); public record struct FamilyId(int Value); }
        namespace Eldeza.ModelsRepository.PredefinedFamilies { public interface IAxis { } }
        namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations
        {
            public sealed class ProductDescriptionAttribute : Attribute { }
            public sealed class GeneratedDescriptionImplementationAttribute : Attribute { }
            public interface IProductDescription { }
            public interface INeedRebuildProvider { }
            public abstract class ProductDescriptionBase(RepositoryObjectId id) : IProductDescription { public RepositoryObjectId Id { get; } = id; }
            public sealed record Presence<T>(FamilyId Id, Type ActualFamilyType);
        }
        namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions
        {
            public enum PresenceType { Presence }
            public record struct DescriptionMember(Type FamilyType, PresenceType PresenceType);
            public record ProductDescriptionInfo(DescriptionMember[] Members, Func<RepositoryObjectId, IReadOnlyList<object>, IProductDescription> CreationFunc);
            public static class GeneratedDescriptionsMap<T>
            {
                public static readonly Dictionary<Type, T> Descriptions = new();
                public static void AddDescription(Type type, T info) => Descriptions[type] = info;
            }
        }

        """;

    [Fact]
    public void A_declared_description_gets_an_implementation_that_is_built_from_its_members()
    {
        var source = Declarations + """
            namespace Sample
            {
                [ProductDescription] public interface IAxisProduct : IProductDescription { Presence<IAxis> Axis { get; } }
                public static class Probe
                {
                    public static bool Run()
                    {
                        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(AxisProduct).TypeHandle);
                        var info = GeneratedDescriptionsMap<ProductDescriptionInfo>.Descriptions[typeof(IAxisProduct)];
                        var product = (IAxisProduct)info.CreationFunc(new RepositoryObjectId(1), new object[] { (new FamilyId(7), typeof(IAxis)) });
                        return product.Axis.Id == new FamilyId(7)
                            && product.Equals(new AxisProduct(new RepositoryObjectId(1), new Presence<IAxis>(new FamilyId(7), typeof(IAxis))));
                    }
                }
            }
            """;

        var (output, _) = GeneratorRun.Run(new ProductDescriptionImplementationGenerator(), source);

        var probe = GeneratorRun.Load(output).GetType("Sample.Probe")!;
        Assert.True((bool)probe.GetMethod("Run")!.Invoke(null, null)!);
    }

    [Fact]
    public void A_committed_implementation_stays_and_its_declaration_is_neither_generated_nor_checked()
    {
        var source = Declarations + """
            namespace Sample
            {
                [ProductDescription] public interface IFlagged : IProductDescription { int Count { get; } }
                public sealed class Flagged { }
            }
            """;

        var (_, result) = GeneratorRun.Run(new ProductDescriptionImplementationGenerator(), source);

        Assert.Empty(result.GeneratedTrees);
        Assert.Empty(result.Diagnostics);
    }
}
