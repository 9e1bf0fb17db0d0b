/*
 * Stores a 2D template path to an existing file and a 3D path to a file that is never written, and
 * creates the default template in the local application data folder. It then checks what the
 * template provider returns for each projection choice. A dictionary-backed user data manager
 * holds the stored paths and returns the type's default for names that were never set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Eldeza.Application;
using Eldeza.DocumentTemplateSettings.Representation;
using Eldeza.Infrastructure.Model.UserData;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The document templates the settings page stores, as the template provider resolves them.
/// </summary>
public sealed class DocumentTemplateSettingsTests : IDisposable
{
    /// <summary>
    /// CreateTempSubdirectory creates the folder at once under a random name with this prefix.
    /// </summary>
    private readonly string _dataFolder = Directory.CreateTempSubdirectory("eldeza-templates-").FullName;

    [Fact]
    public void A_stored_template_is_used_while_its_file_exists_then_the_default_one_then_none()
    {
        var information = new ApplicationInformation(_dataFolder);
        var userData = new UserData();
        var provider = new ConcurrentDwgTemplateProvider(information, userData);
        string stored = Path.Combine(_dataFolder, "mine.dwt");
        string defaultTemplate = Path.Combine(information.LocalAppDataFolder, "DocumentTemplates", "ELDEZA.dwt");
        File.WriteAllText(stored, "");
        Directory.CreateDirectory(Path.GetDirectoryName(defaultTemplate)!);
        File.WriteAllText(defaultTemplate, "");
        userData.SetDocument2DTemplatePath(stored);
        userData.SetDocument3DTemplatePath(Path.Combine(_dataFolder, "deleted.dwt"));

        // True reads the existing 2D path. False reads the 3D path, whose file does not exist, so
        // the default template is returned until it is deleted, and then an empty string.
        Assert.Equal(stored, provider.GetDocumentTemplatePath(showProjection: true));
        Assert.Equal(defaultTemplate, provider.GetDocumentTemplatePath(showProjection: false));
        File.Delete(defaultTemplate);
        Assert.Equal(string.Empty, provider.GetDocumentTemplatePath(showProjection: false));
    }

    public void Dispose() => StartedApplication.DeleteDataFolder(_dataFolder);

    private sealed class UserData : IConcurrentUserDataManager
    {
        private readonly Dictionary<string, object?> _values = new();

        /// <summary>
        /// Unset names return default(T); the equality comparer passed to Set is ignored.
        /// </summary>
        public T Get<T>(string parameterName) => _values.TryGetValue(parameterName, out object? value) ? (T)value! : default!;

        public void Set<T>(string parameterName, T value, IEqualityComparer<T>? equalityComparer = null) => _values[parameterName] = value;
    }
}
