using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.CadTableView;
using Eldeza.CadViewDocuments;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadTableView's documentation register block preparer factory, as an opened project's lifetime holds it: a preparer for each
/// register's templates type, filled by the input reader registered for that type.
/// </summary>
public sealed class DocumentationRegisterBlockPreparerFactoryTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task An_opened_project_prepares_each_register_with_the_reader_of_its_templates_type()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var factory = new Factory<IConcurrentDocumentationRegisterBlockPreparerFactory>().Create(project);

        Assert.IsType<DocumentationRegisterBlockPreparer<WorkingDrawingsRegisterTemplateEntries>>(factory.Create<WorkingDrawingsRegisterTemplateEntries>());
        Assert.IsType<DocumentationRegisterBlockPreparer<ReferenceAndAttachedDocumentsRegisterTemplateEntries>>(
            factory.Create<ReferenceAndAttachedDocumentsRegisterTemplateEntries>());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
