using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.TableView.DataVisualisation;
using Eldeza.ViewDocuments;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.TableView.DataVisualisation's table view view model in an open project: shown a table view, it gets the table built of the view's instances
/// in the background (content, row tree, table) and holds a row for each, the profile's column holding the value the
/// column reflects.
/// </summary>
public sealed class TableViewViewModelTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_table_view_shown_by_its_view_model_holds_a_row_with_each_product_s_value()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var viewId = TableView(project);
        var viewModel = new Factory<IConcurrentTableViewViewModel>().Create(project);

        viewModel.TableViewId = viewId;

        // The view's content is built in the background: the model enqueues its rebuild again when the content changes, and
        // shows its loading status while a rebuild runs; the table is read once one has ended.
        Assert.True(SpinWait.SpinUntil(() => viewModel.DataTable is { Rows.Count: 2 } && viewModel.StatusMessage is null, TimeSpan.FromSeconds(20)));
        Assert.Null(viewModel.StatusMessage);
        Assert.Single(viewModel.DataTable!.Columns);
        Assert.Equal(["D-1", "D-2"], viewModel.DataTable.Rows.Cast<DataRow>().Select(row => (string)row[0]));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A table view showing a profile whose one column reflects the user's "Marks.Mark", sorted ascending; the view's
    /// product holds two instances marked "D-2" and "D-1".
    /// </summary>
    internal static ViewId TableView(IAsyncNestedLifetime project)
    {
        var text = new Factory<IConcurrentTypeDefinitionSchema>().Create(project).GetTypeDefinition(typeof(string)).TypeDefinitionId;
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(project);
        ViewId viewId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var profile = access.NewNamedProduct("Ducts", null);
            Assert.True(profile.TryAddFamily(schema.GetPredefinedFamilyDescription(typeof(ITableViewProfile))!, out _));
            var column = profile.AddPredefinedFamily<ITableViewColumnInfo>();
            column.EditableFacade().SetProperty(c => c.Index, 0)
                .SetProperty(c => c.ColumnWidth, ValueObjectsAccess.PositiveScalar.CreateOrThrow(1))
                .SetProperty(c => c.DisplayMode, ColumnDisplayMode.DisplayInTableViewAndDocument);
            var marks = access.NewCustomFamilyDescription("Marks");
            var mark = marks.AddPropertyDescription("Mark", text).PropertyId;
            var group = profile.AddPredefinedFamily<ITableViewGroup>();
            group.EditableFacade().SetProperty(g => g.Index, 0);
            profile.AddPredefinedFamily<ITableViewColumnReflection>().EditableFacade().SetProperty(r => r.GroupId, group.Id.AsUntyped())
                .SetProperty(r => r.ColumnId, column.Id.AsUntyped()).SetProperty(r => r.Mask, "{p.0}").SetProperty(r => r.SortingType, SortingType.Ascending)
                .SetProperty(r => r.FamilyFieldIdentifiers, (IReadOnlyList<FamilyFieldIdInHierarchy>)[new FamilyFieldIdInHierarchy(marks.FacadeId, mark,
                    new FamilyLocationInHierarchy(FamilyLocation.AnyLevel, 0))]);
            var model = access.NewProduct();
            foreach (var value in new[] { "D-2", "D-1" })
            {
                var component = access.NewProduct();
                Assert.True(component.TryAddFamily(marks.AsReadOnly(), out var family));
                family.GetProperty(mark).SetUntypedValue(value);
                model.NewProductInstance(component);
            }

            var view = model.NewView<ITableView>();
            view.AddPredefinedFamilyOrThrow<ICurrentTableViewProfile>().EditableFacade().SetProperty(p => p.ProfileProductId, profile.Id);
            viewId = view.Id;
        }, TransactionDescription.AddingTableView));
        return viewId;
    }
}
