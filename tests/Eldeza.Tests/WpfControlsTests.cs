/*
 * Checks two parts of the shared WPF controls that touch no WPF type: blank names turn into an
 * italic "Untitled" text part while other names keep their text, and starting the application
 * leaves tree UI automation on. Dispose removes the temporary data folder.
 */
using System;
using System.IO;
using Eldeza.Windows.Input;
using Eldeza.WPF.Controls;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The shared WPF controls' (Eldeza.WPF.Controls) parts that touch no WPF type.
/// </summary>
public sealed class WpfControlsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void A_blank_name_is_shown_as_the_italic_untitled_text()
    {
        // A name of only whitespace counts as blank.
        var part = "  ".PossiblyEmptyNameToFormattedTextPart();

        Assert.Equal(new FormattedTextPart("Untitled", TextFormat.Italic), part);
        Assert.Equal("Name", "Name".PossiblyEmptyNameToFormattedText().Text);
    }

    [Fact]
    public void The_application_start_turns_the_trees_automation_on_by_the_settings()
    {
        // Only starting the application is needed to set the automation state checked below.
        using var application = new StartedApplication(_dataFolder);

        Assert.False(UiAutomationSettingsState.IsAutomationDisabled);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
