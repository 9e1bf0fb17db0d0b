using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.CustomFunctions.UI;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.DataProvider;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CustomFunctions.UI: the functions list's view model as an open project of the started application hands it out: Eldeza.ExpressionEvaluator.CommonFunctions's custom
/// functions and its built-in ones (Max, Min, Pow), sorted by name, each with its types' localized names.
/// </summary>
public sealed class CustomFunctionsUiTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_list_holds_the_custom_and_built_in_functions_by_name_with_their_type_names()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var text = new Factory<IConcurrentTypeDefinitionSchema>().Create(project).GetTypeDefinition(typeof(string)).LocalizedName;
        var custom = new Factory<IConcurrentCustomFunctionsSchema>().Create(project).CustomFunctions.AsReadOnly().Select(f => f.Name);
        var builtIn = new Factory<IConcurrentBuiltInFunctionsSchema>().Create(project).BuiltInFunctions.AsReadOnly().Select(f => f.Name);

        var functions = new Factory<IConcurrentFunctionsViewModel>().Create(project).Functions;

        Assert.Equal(custom.Concat(builtIn).OrderBy(name => name), functions.Select(f => f.Name));
        Assert.Contains("Pow", builtIn);
        var replace = Assert.Single(functions, f => f.Name == "StringReplace");
        Assert.Equal(($"{text}, {text}, {text}", text), (replace.Parameters, replace.ReturnType));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
