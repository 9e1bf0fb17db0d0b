/*
 * Adds three documentation sets marked OV, AR and OV in one transaction, then asks the property
 * range provider for the valid values of the first set's mark until they read AR|OV. That expected
 * string shows the duplicate OV offered once and the marks in sorted rather than insertion order,
 * filled in after the transaction commits. The class is in the PipelineTests collection, so xUnit
 * does not run it in parallel with that collection's other tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.SpaceModel;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Bim.Reactors's documentation set mark range setter as the project's router pipeline subscribes it: a documentation set's
/// mark property offers the marks of the project's sets, each once, in order.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class DocumentationSetMarkTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_documentation_set_s_mark_property_offers_the_project_s_marks()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The field id of the Mark property, resolved from the facade lambda, selects the property
        // read in Marks.
        var field = new Factory<IConcurrentFamilyFacadeFieldIdProvider>().Create(project).FromPredefinedFacade((IDocumentationSet s) => s.Mark);
        var rangeProvider = new Factory<IConcurrentPropertyRangeValidValuesProvider>().Create(project);
        FamilyId first = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            first = AddSet(access, "OV");
            AddSet(access, "AR");
            AddSet(access, "OV");
        }, TransactionDescription.AddingProduct));

        // Polled because the range is filled after the transaction; "AR|OV" for inputs OV, AR, OV
        // means one entry per distinct mark, sorted.
        Assert.True(SpinWait.SpinUntil(() => Marks(repository, rangeProvider, first, field) == "AR|OV", TimeSpan.FromSeconds(20)));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Internal so other tests can reuse it inside their own transactions; the product's name
    /// includes the mark only for readability.
    /// </summary>
    internal static FamilyId AddSet(RepositoryWriteAccess access, string mark)
    {
        var set = access.NewNamedProduct("Set " + mark, null).AddFamilyOrThrow<IDocumentationSet>();
        set.EditableFacade().SetProperty(f => f.Mark, mark);
        return set.Id;
    }

    private static string Marks(IConcurrentRepository repository, IConcurrentPropertyRangeValidValuesProvider rangeProvider, FamilyId set, DataValueFieldId field)
    {
        using var read = repository.ReadConnection(false);
        if (!read.TryGetPredefinedFamily(set, out var family))
        {
            // An empty string while the set cannot be read makes the comparison fail and the spin
            // continue instead of throwing.
            return string.Empty;
        }

        var range = rangeProvider.GetRangeValidValues(family.GetProperty(field));
        // An inverse range also yields an empty string and keeps spinning; values that are not
        // strings are dropped by OfType before joining.
        return range.Inverse ? string.Empty : string.Join("|", range.Values.OfType<string>());
    }
}
