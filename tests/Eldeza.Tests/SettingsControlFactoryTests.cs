/*
 * Checks that the document template settings creator accepts a view model that implements the
 * document template settings interface and rejects any other settings branch. It uses two private
 * view model classes for this.
 */
using Eldeza.DocumentTemplateSettings.Representation;
using Eldeza.Settings.ControlFactory.ControlCreators;
using Eldeza.Settings.Representation;
using Eldeza.Windows.Input;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The settings control factory hands a branch's view model to the one creator of its interface.
/// </summary>
public sealed class SettingsControlFactoryTests
{
    [Fact]
    public void The_document_template_creator_takes_only_document_template_view_models()
    {
        var creator = new ConcurrentDocumentTemplateSettingsControlCreator();

        Assert.True(creator.CanCreateControlFor(new DocumentTemplates()));
        Assert.False(creator.CanCreateControlFor(new OtherBranch()));
    }

    /// <summary>
    /// Implements only the base branch interface.
    /// </summary>
    private sealed class OtherBranch : ISettingsTreeBranchViewModel
    {
        public void Save() { }
    }

    /// <summary>
    /// The members return empty strings and null commands; the test only passes this object to
    /// CanCreateControlFor.
    /// </summary>
    private sealed class DocumentTemplates : IDocumentTemplateSettingsViewModel
    {
        public string Document3DTemplatePath => "";
        public string Document2DTemplatePath => "";
        public RelayCommand SelectDocument3DTemplate => null!;
        public RelayCommand SelectDocument2DTemplate => null!;
        public void Save() { }
    }
}
