/*
 * Tests ProductDescriptionImplementationGenerator by compiling source that joins a shared block of
 * declarations with a Sample namespace. Each test loads the result and calls a Probe.Run method
 * that returns true only when every check written in the compiled code holds. The Declarations
 * string supplies the attributes, the base class, Presence and the GeneratedDescriptionsMap
 * registry that generated implementations refer to, so the samples compile against the runtime and
 * Eldeza.Core only. The tests cover building an implementation from its members, deciding whether
 * a full-content member needs a rebuild, and leaving alone a declaration whose implementation
 * already exists.
 */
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
            public enum PresenceType { Presence, FullContent, ListOfFullContent }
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
        // IAxisProduct declares one Presence member, so the generated AxisProduct is expected to
        // take the repository id and that Presence and to register a creation function under
        // typeof(IAxisProduct).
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
        // Run forces AxisProduct's static constructor first so that its entry is in the map. It
        // then builds a product from the tuple (FamilyId 7, IAxis) and checks both the Axis id and
        // value equality with an instance built directly. A false here means one of those checks
        // failed.
        Assert.True((bool)probe.GetMethod("Run")!.Invoke(null, null)!);
    }

    [Fact]
    public void A_full_content_member_asks_for_a_rebuild_when_its_family_is_replaced_by_another()
    {
        // IAxisOwner has a required full-content member Axis and an optional member Fan; the probe
        // builds an owner with Axis family 7 and Fan family 9.
        var source = Declarations + """
            namespace Eldeza.ModelsRepository.PredefinedFamilies
            {
                public sealed class PredefinedFamilyAttribute : Attribute { }
                public interface IFamilyFacadeBase { FamilyId FamilyId { get; } }
                public static class FamilyFacadeExtensions { public static T? FirstOrDefault<T>(this IReadOnlyList<IFamilyFacadeBase> list) => System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<T>(list)); }
            }
            namespace Sample
            {
                [PredefinedFamily] public interface IAxisFamily : IFamilyFacadeBase { }
                [PredefinedFamily] public interface IFanFamily : IFamilyFacadeBase { }
                [ProductDescription] public interface IAxisOwner : IProductDescription { IAxisFamily Axis { get; } IFanFamily? Fan { get; } }
                public sealed class AxisFamily(FamilyId id) : IAxisFamily { public FamilyId FamilyId { get; } = id; }
                public sealed class FanFamily(FamilyId id) : IFanFamily { public FamilyId FamilyId { get; } = id; }
                public static class Probe
                {
                    public static bool Run()
                    {
                        var owner = new AxisOwner(new RepositoryObjectId(1), new AxisFamily(new FamilyId(7)), new FanFamily(new FamilyId(9)));
                        var member = new DescriptionMember(typeof(IAxisFamily), PresenceType.FullContent);
                        var optionalMember = new DescriptionMember(typeof(IFanFamily), PresenceType.ListOfFullContent);
                        return owner.NeedRebuild(member, new HashSet<(FamilyId, Type)> { (new FamilyId(8), typeof(IAxisFamily)) })
                            && !owner.NeedRebuild(member, new HashSet<(FamilyId, Type)> { (new FamilyId(7), typeof(IAxisFamily)) })
                            && owner.NeedRebuild(optionalMember, new HashSet<(FamilyId, Type)> { (new FamilyId(10), typeof(IFanFamily)) })
                            && !owner.NeedRebuild(optionalMember, new HashSet<(FamilyId, Type)> { (new FamilyId(9), typeof(IFanFamily)) });
                    }
                }
            }
            """;

        var (output, _) = GeneratorRun.Run(new ProductDescriptionImplementationGenerator(), source);

        var probe = GeneratorRun.Load(output).GetType("Sample.Probe")!;
        // NeedRebuild must be true when the set names another family of the member's type (8 for
        // Axis, 10 for Fan) and false when it names the family the owner already holds (7 and 9);
        // the Fan member is asked about as ListOfFullContent.
        Assert.True((bool)probe.GetMethod("Run")!.Invoke(null, null)!);
    }

    [Fact]
    public void A_committed_implementation_stays_and_its_declaration_is_neither_generated_nor_checked()
    {
        // Flagged is the implementation name the generator would write for IFlagged, so the
        // declaration counts as already implemented.
        var source = Declarations + """
            namespace Sample
            {
                [ProductDescription] public interface IFlagged : IProductDescription { int Count { get; } }
                public sealed class Flagged { }
            }
            """;

        var (_, result) = GeneratorRun.Run(new ProductDescriptionImplementationGenerator(), source);

        // No tree and no diagnostic: the generator neither writes an implementation nor checks the
        // declaration, because one already exists.
        Assert.Empty(result.GeneratedTrees);
        Assert.Empty(result.Diagnostics);
    }
}
