/*
 * Tests demo commands typed on the host in a view's drawing: the trace axis command's place in the
 * host's command table and among the project's document commands, the end of the trace graphic
 * symbol command on an empty answer, its report for an object that draws no product instance, and
 * the checks of the graphic symbol property page command. Two more tests read a mesh graphic from
 * a binary stream and convert a host mesh; both lengths go from millimetres to metres. Shared
 * helpers open the view and type commands; notifications are caught through a listening scope, and
 * AddViewEntity adds an entity that draws no product.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Implementation.Project;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadProjectDemo.Commands;
using Eldeza.CadViewEntities;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Notification;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using DemoStrings = Eldeza.CadProjectDemo.Commands.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's trace graphic symbol and graphic symbol property page commands typed on the host in a view's drawing opened as
/// the program opens it (CadProjectDemoInsertCommandTests.OpenView), with answers given at their prompts; and
/// the trace axis command's place among the project's commands; the mesh graphic reading the graphic import rests on.
/// </summary>
public sealed class CadProjectDemoCommandsPartCTests : IDisposable
{
    /// <summary>
    /// Each test's instance gets its own folder, which Dispose deletes.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// The trace axis command's prompts (line or arc, by keyword) are followed through its code only: its run names WPF's
    /// message box types, which do not load here.
    /// </summary>
    [Fact]
    public async Task The_trace_axis_command_is_on_the_host_s_command_table_and_among_the_project_s_document_commands_for_a_model_view()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The helper opens the view's drawing; only its parameters are used here (document, view
        // id and product data entry), and the component is discarded.
        var (parameters, _) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);

        // The document command providers are resolved in the project, and exactly one may carry
        // the command's name.
        var command = new Factory<IReadOnlyCollection<IConcurrentProjectDocumentCadCommandProvider>>().Create(project)
            .Single(p => p.CommandDescription.Name == "ELDEZA_ADD_TRACE_AXIS").ProjectDocumentCommand;

        Assert.IsType<AddTraceAxisCadCommand>(command);
        // The command has to be executable for the view's product data entry; the reason it gives
        // is discarded.
        Assert.True(command.CanExecute(new ProjectDocumentCommandCanExecuteParameters(parameters.ProductDataEntry), out _));
        Assert.Contains(application.Host.CadCommandManager.Commands, c => (c.Group, c.Name) == ("ELDEZA_COMMON", "ELDEZA_ADD_TRACE_AXIS"));
        // Close returns true only if the drawing that was opened is closed again.
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    [Fact]
    public async Task An_empty_selection_answered_at_the_trace_graphic_symbol_prompt_ends_the_command()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (parameters, _) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);
        // The empty set is given before the command runs, so the command's selection prompt
        // receives it.
        parameters.Document.SelectionSetManager.Answer(new SelectionSet([]));

        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_ADD_TRACE_GRAPHIC_SYMBOL", parameters.Document);

        // Only one prompt is recorded: after the empty answer the command ends without asking
        // again.
        Assert.Equal([DemoStrings.SelectObjectsToAttachGraphicSymbol], parameters.Document.SelectionSetManager.Prompts);
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    [Fact]
    public async Task A_selected_object_drawing_no_product_instance_is_reported_and_no_graphic_symbol_is_attached()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // Listening once the view's drawing is open: opening it warns that the line types file (an installed one) is missing.
        var (parameters, _) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);
        await using var listening = await application.ListenToNotifications();
        // The catcher is resolved in the listening scope; each Next awaits the following
        // notification.
        var notifications = new Factory<NotificationCatcher>().Create(listening);
        var entityId = AddViewEntity(application, parameters.Document);
        // The new entity is made the current selection, so the command works on an object that
        // draws no product instance.
        parameters.Document.SelectionSetManager.SetSelectionSet(new SelectionSet([new SelectionItem(entityId, [])]));

        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_ADD_TRACE_GRAPHIC_SYMBOL", parameters.Document);

        var notification = await notifications.Next();
        // The report is an information, not an error, and it is the message about objects that
        // could not take a symbol.
        Assert.Equal((NotificationLevel.Information, DemoStrings.UnableToAttachGraphicSymbolToSomeSelectedObjects), (notification.Level, notification.Message));
        parameters.Document.SelectionSetManager.GetSelectionSet(out var selection);
        // The selection still holds exactly the entity after the command, and nothing else is
        // added to it.
        Assert.Equal([entityId], selection.Items.Select(item => item.Id));
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    [Fact]
    public async Task The_graphic_symbol_property_page_command_wants_exactly_one_selected_object_and_that_a_graphic_symbol()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // Listening once the view's drawing is open: opening it warns that the line types file (an installed one) is missing.
        var (parameters, _) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);
        await using var listening = await application.ListenToNotifications();
        var notifications = new Factory<NotificationCatcher>().Create(listening);

        // The first run has nothing selected, and its notification is the error that exactly one
        // object must be selected.
        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_SHOW_GRAPHIC_SYMBOL_PROPERTY_PAGE", parameters.Document);
        var none = await notifications.Next();
        // The second run has one selected view entity that is not a graphic symbol, so it fails
        // the next check.
        parameters.Document.SelectionSetManager.SetSelectionSet(new SelectionSet([new SelectionItem(AddViewEntity(application, parameters.Document), [])]));
        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_SHOW_GRAPHIC_SYMBOL_PROPERTY_PAGE", parameters.Document);
        var other = await notifications.Next();

        Assert.Equal((NotificationLevel.Error, DemoStrings.ExactlyOneObjectMustBeSelected), (none.Level, none.Message));
        Assert.Equal((NotificationLevel.Error, DemoStrings.SelectedObjectMustBeGraphicSymbol), (other.Level, other.Message));
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    [Fact]
    public void A_mesh_graphic_is_read_in_metres_with_its_ARGB_colour_and_a_count_longer_than_the_stream_is_refused()
    {
        using var application = new StartedApplication(_dataFolder);
        // The serializer is resolved in the application's lifetime; no project is needed.
        var serializer = new Factory<IMeshGraphicViewSerializer>().Create(application.Lifetime);
        using var stream = new MemoryStream();
        // leaveOpen keeps the stream usable after the writer is disposed, and that dispose flushes
        // the bytes before the stream is rewound.
        using (var writer = new BinaryWriter(stream, System.Text.Encoding.UTF8, leaveOpen: true))
        {
            // The leading count of 1 matches the single entity that Assert.Single expects back.
            writer.Write(1);
            writer.Write(false);
            // The constant is above int.MaxValue, so unchecked is needed to write it as an int;
            // the assertion below gives the colour expected from it.
            writer.Write(unchecked((int)0x80FF0000));
            // Three vertices follow, each written as three doubles x, y, z in millimetres.
            writer.Write(3);
            foreach (var (x, y) in new[] { (0d, 0d), (1500d, 0d), (0d, 2000d) })
            {
                writer.Write(x);
                writer.Write(y);
                writer.Write(0d);
            }

            // The index count 3 and the indices 0, 1, 2 make one triangle over the three vertices.
            writer.Write(3);
            writer.Write(0);
            writer.Write(1);
            writer.Write(2);
        }

        // The stream is rewound, because reading starts where the writer stopped.
        stream.Position = 0;
        var shell = Assert.Single(serializer.Deserialize(stream).Entities).Entity;

        Assert.Equal(Eldeza.CommonValueObjects.Color.FromSRgb(255, 0, 0, 128), shell.Color);
        // Each vertex is read in metres; for example, 1500 written becomes At(1500, 0), which is
        // 1.5 m on x.
        Assert.Equal([At(0, 0), At(1500, 0), At(0, 2000)], shell.Mesh.Vertices);
        Assert.Equal([0, 1, 2], shell.Mesh.Faces);
        // A stream that holds only the int 2 promises more than it contains, so reading it throws
        // InvalidDataException.
        Assert.Throws<InvalidDataException>(() => serializer.Deserialize(new MemoryStream(BitConverter.GetBytes(2))));
    }

    [Fact]
    public void A_host_mesh_is_converted_to_metres_with_the_alpha_of_its_transparency()
    {
        // The host mesh is in millimetres, with an ACI-mode colour and a transparency of 40.
        var mesh = new Prisarix.CadInterop.Objects.Primitives.Mesh([new CadPoint3D(0, 0, 0), new CadPoint3D(2500, 0, 0), new CadPoint3D(0, 500, 0)], [0, 1, 2])
        {
            Color = new Color(10, 20, 30, ColorMode.ByAci),
            Transparency = new Transparency(40),
        };

        // MeshConverter is called statically; no application is started for this test.
        var converted = MeshConverter.Convert(mesh).Entity;

        // The red, green and blue parts 10, 20, 30 are expected unchanged, and the fourth part is
        // the transparency's 40.
        Assert.Equal(Eldeza.CommonValueObjects.Color.FromSRgb(10, 20, 30, 40, true), converted.Color);
        // 2500 and 500 millimetres are expected as 2.5 m and 0.5 m.
        Assert.Equal([At(0, 0), At(2500, 0), At(0, 500)], converted.Mesh.Vertices);
    }

    public void Dispose()
    {
        // Only the tests that start the application create the folder, so it is deleted only when
        // it exists.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// The point of the plane z = 0 at those millimetres.
    /// </summary>
    private static Position3D At(double x, double y) =>
        new(ValueObjectsAccess.Meter.FromMillimeter(x), ValueObjectsAccess.Meter.FromMillimeter(y), ValueObjectsAccess.Meter.FromMillimeter(0));

    /// <summary>
    /// A view entity appended to the drawing's model space, drawing no product instance.
    /// </summary>
    private static ObjectId AddViewEntity(StartedApplication application, CadDocumentCookie document)
    {
        // The block table is opened first, because model space is reached through it and is opened
        // for writing to take the new entity.
        var openService = application.Host.OpenCadObjectService;
        using var blockTable = openService.OpenBlockTableOrThrow(document.Database);
        using var modelSpace = openService.OpenModelSpaceOrThrow(blockTable.Object, OpenMode.ForWrite);
        // NewEntry makes the view entity, CreateEntity wraps it, Append adds it to model space,
        // and ToCookie gives a disposable handle to it.
        using var entity = CadPrimitivesFactory.CreateEntity(modelSpace.Object.NewEntry<SpaceRigidViewEntity>()).Append().ToCookie();
        // The id is read while the cookies are still open; the using declarations dispose them in
        // reverse order when the method returns.
        return entity.Object.ObjectId;
    }
}
