using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Implementation.Project;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Xunit;
using CommandStrings = Eldeza.CadCommands.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// 209's commands on a view's drawing, as the open project hands them to 107's register: the register asks the command
/// with the view's product before running it, and the clip reference's point removal refuses a space view with its
/// validator's warning (it wants a documentation sheet). Past the validator the removal asks for a clip reference and a
/// point on the sheet.
/// </summary>
public sealed class CadProjectDemoViewCommandsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Removing_a_clip_reference_point_in_a_space_view_is_refused_as_it_wants_a_documentation_sheet()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (parameters, _) = CadProjectDemoInsertCommandTests.ViewAndComponent(application, project);
        var command = new Factory<IReadOnlyCollection<IConcurrentProjectDocumentCadCommandProvider>>().Create(project)
            .Single(p => p.CommandDescription.Name == "ELDEZA_REMOVE_POINT_FROM_VIEW_CLIP_REFERENCE").ProjectDocumentCommand;

        Assert.False(command.CanExecute(new ProjectDocumentCommandCanExecuteParameters(parameters.ProductDataEntry), out var error));
        Assert.Equal(CommandStrings.OnlyDocumentationSheetsSupports, error);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
