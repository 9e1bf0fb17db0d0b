/*
 * Types the do-not-assign view template command on an instance the program drew in a view's
 * drawing, then waits until the repository's view carries both exclusions, the one for leaders and
 * the one for the graphic symbol. Excluded reads the two facades through a read connection and is
 * called again and again until both are present.
 */
using System;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.AssociativityObjectTransformation;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.CadViewEntities.Layers;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Views;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's view template assignment commands (`AssignmentByViewTemplate/`) typed on the host in a view's drawing opened as the
/// program opens it, on a product instance the program drew there: the exclusion is sent through the command bus to Eldeza.Editor.Basic.Reactors's handler, which puts it on the view.
/// </summary>
public sealed class CadProjectDemoCommandsPartDTests : IDisposable
{
    /// <summary>
    /// Each test's instance has its own data folder, which Dispose removes.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_do_not_assign_command_keeps_the_view_template_s_leaders_and_symbol_from_the_selected_instance()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (parameters, component) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);
        // PlaceAndDraw places the component and returns the id of the entity drawn for it, which
        // is then selected on its own.
        var (_, entityId) = CadProjectDemoInsertCommandTests.PlaceAndDraw(application, project, parameters, component);
        parameters.Document.SelectionSetManager.SetSelectionSet(new SelectionSet([new SelectionItem(entityId, ImmutableList<FullSubentityPath>.Empty)]));
        var repository = new Factory<IConcurrentRepository>().Create(project);

        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_DO_NOT_ASSIGN_LEADERS_AND_GRAPHIC_SYMBOL_BY_VIEW_TEMPLATE", parameters.Document);
        // The test does not read the view once: Poll.Until keeps calling Excluded until both flags
        // are true.
        await Poll.Until(() => Excluded(repository, parameters.ViewId) == (true, true));
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static (bool Leaders, bool Symbol) Excluded(IConcurrentRepository repository, ViewId viewId)
    {
        // Each call opens its own read connection and disposes it on return.
        using var read = repository.ReadConnection();
        // The view has to exist in the repository, or the assertion fails inside the poll.
        Assert.True(read.TryGetProductView(viewId, out var view));
        // Each flag is true once the view has at least one facade of that exclusion type.
        return (view.GetPredefinedFacades<IProductInstanceExcludeFromApplyingLeadersByViewTemplate>().Any(),
            view.GetPredefinedFacades<IProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate>().Any());
    }
}
