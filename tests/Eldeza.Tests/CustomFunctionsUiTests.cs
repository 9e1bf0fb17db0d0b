using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.CustomFunctions.UI;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 104: the functions list's view model (custom functions and 018's built-in ones) as a project lifetime of the started application hands it
/// out; the custom functions schema is given by the test's project lifetime,
/// made with the project's configuration as the project lifetime manager (006) makes it.
/// </summary>
public sealed class CustomFunctionsUiTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_list_holds_the_functions_by_name_with_their_type_names()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(
            ConstantList.Create<IRegistration>(
                new InstanceRegistration<IProjectLifetimeTag>(configuration),
                new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation),
                new InstanceRegistration<IProjectLifetimeTag>(new Schema())));
        var text = new Factory<IConcurrentTypeDefinitionSchema>().Create(project).GetTypeDefinition(typeof(string)).LocalizedName;

        var functions = new Factory<IConcurrentFunctionsViewModel>().Create(project).Functions;

        Assert.Equal(new[] { "Join", "Max", "Min", "Pow", "Twice" }, functions.Select(f => f.Name));
        Assert.Equal($"{text}, {text}", functions[0].Parameters);
        Assert.Equal(text, functions[0].ReturnType);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private sealed class Schema : IConcurrentCustomFunctionsSchema
    {
        public ConstantList<ICustomFunction> CustomFunctions { get; } = ConstantList.Create<ICustomFunction>(new TwiceFunction(), new JoinFunction());
    }

    private sealed class JoinFunction : ICustomFunction<string, string, string>
    {
        public string Name => "Join";

        public string Description => "Joins two texts.";

        public string Evaluate(ExpressionEvaluationContext evaluationContext, string first, string second) => first + second;
    }
}
