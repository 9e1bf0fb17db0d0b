using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.CadProjectDemo.Commands;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.ViewDocuments;
using Xunit;
using DemoStrings = Eldeza.CadProjectDemo.Commands.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// A product instance put into a view's product by Eldeza.CadProjectDemo.Commands's insert command typed on the host in the view's drawing opened as
/// the program opens it, drawn there by the program and erased there by
/// the host (Eldeza.CadViewDocuments's erase event collector, Eldeza.Editor.Basic.Reactors's erase handler through the command bus; Eldeza.CadProjectDemo.Commands holds no erase command of its own), and
/// Eldeza.CadProjectDemo.Commands's undo and redo commands typed on the host's command table; and an empty selection answered at the associative
/// move's selection prompt.
/// </summary>
public sealed class CadProjectDemoUndoAndPromptCommandTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task An_inserted_product_instance_erased_on_the_host_from_its_drawing_is_back_after_the_undo_command_and_gone_again_after_redo()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (parameters, component) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);
        new Factory<IConcurrentMenuCommandParametersManager>().Create(project).PushParameters(new AddProductInstanceCadCommandParameters(component));
        application.Host.InputManager.Answer(new CadPoint3D(2000, 3000, 0));
        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_ADD_PRODUCT_INSTANCE", parameters.Document);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        await Poll.Until(() => InstanceCount(repository, parameters.ProductId) == 1);
        ProductInstanceId inserted;
        using (var read = repository.ReadConnection())
        {
            Assert.True(read.TryGetProduct(parameters.ProductId, out var product));
            inserted = Assert.Single(product.NestedInstances).Id;
        }

        var entityId = CadProjectDemoInsertCommandTests.DrawnObject(application, project, parameters.ViewId, inserted);

        // The host erases the drawn entity: its representation publishes the erase, Eldeza.CadViewDocuments's erase event collector sends it
        // through the command bus to Eldeza.Editor.Basic.Reactors's erase handler.
        Assert.True(application.Host.OpenCadObjectService.TryOpen(entityId, OpenMode.ForWrite, out SpaceRigidViewEntity? entity));
        using (entity.ToCookie())
        {
            entity.Erase(true);
        }

        await Poll.Until(() => InstanceCount(repository, parameters.ProductId) == 0);

        application.Host.CadCommandManager.Invoke("ELDEZA_COMMON", "Eldeza_UNDO", application.Host.CreateEnvironment(), parameters.Document);
        await Poll.Until(() => InstanceCount(repository, parameters.ProductId) == 1);

        application.Host.CadCommandManager.Invoke("ELDEZA_COMMON", "Eldeza_REDO", application.Host.CreateEnvironment(), parameters.Document);
        await Poll.Until(() => InstanceCount(repository, parameters.ProductId) == 0);
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    [Fact]
    public async Task An_empty_selection_answered_at_the_associative_move_s_selection_prompt_ends_the_command_before_its_base_point()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (parameters, _) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);
        parameters.Document.SelectionSetManager.Answer(new SelectionSet([]));

        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_ASSOCIATIVE_MOVE", parameters.Document);

        Assert.Equal([DemoStrings.SelectEntities], parameters.Document.SelectionSetManager.Prompts);
        Assert.DoesNotContain(DemoStrings.SelectBasePointOr, application.Host.InputManager.Transcript);
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static int InstanceCount(IConcurrentRepository repository, ModelId productId)
    {
        using var read = repository.ReadConnection();
        Assert.True(read.TryGetProduct(productId, out var product));
        return product.NestedInstances.Count();
    }
}
