/*
 * Uses reflection to check that every type marked as having a facade comparer points to a comparer
 * with a public static Equals taking two values of the marked type. It also checks that a DWG
 * descriptor bound to no view is invalid.
 */
using System.Linq;
using System.Reflection;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Xunit;

namespace Eldeza.Core.Tests;

public class BasicDataTests
{
    [Fact]
    public void Every_facade_comparer_has_the_static_equals_the_facade_generator_calls()
    {
        // Scans every type in the assembly that defines IRoom and keeps only those carrying the
        // comparer attribute.
        var faces = typeof(IRoom).Assembly.GetTypes()
            .Select(t => (t, a: t.GetCustomAttribute<FacadeComparerAttribute>())).Where(x => x.a != null).ToList();
        // Without this check, an empty list would pass Assert.All without testing anything.
        Assert.NotEmpty(faces);
        Assert.All(faces, x => Assert.NotNull(x.a!.ComparerType.GetMethod("Equals", BindingFlags.Static | BindingFlags.Public, [x.t, x.t])));
    }

    [Fact]
    public void A_dwg_document_descriptor_of_no_view_is_invalid() =>
        Assert.False(new ViewDwgDocumentDescriptor(ViewId.Empty, "a.dwg", false).IsValid);
}
