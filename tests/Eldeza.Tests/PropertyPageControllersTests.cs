using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Bim.CacheControllers's project documentation set marks controller in an open project: the marks the model's documentation sets hold
/// reach the client repository's mark suggestions (the values a set's mark is offered and a new set's mark may not
/// take), each mark once, in order, and follow a mark edited in the model.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class PropertyPageControllersTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_documentation_sets_marks_reach_the_project_s_mark_suggestions_once_each_and_follow_an_edit()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        FamilyId first = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            first = DocumentationSetMarkTests.AddSet(access, "OV");
            DocumentationSetMarkTests.AddSet(access, "AR");
            DocumentationSetMarkTests.AddSet(access, "OV");
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentClientRepository>().Create(project);

        Assert.True(await Poll.Whether(() => Marks(client) == "AR,OV"));

        Assert.True(repository.TryExecuteTransaction(access =>
            access.GetPredefinedFamily(first).AsPredefined<IDocumentationSet>().EditableFacade().SetProperty(f => f.Mark, "VK"),
            TransactionDescription.Default));

        Assert.True(await Poll.Whether(() => Marks(client) == "AR,OV,VK"));
    }

    private static string Marks(IConcurrentClientRepository client) => string.Join(",", client.GetProjectDocumentationSetMarksData().Marks.AsEnumerable());

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
