using System;
using System.IO;
using Eldeza.Container.Implementation;
using Eldeza.ExpressionEvaluator;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 018: the built-in formula functions as the started application's evaluator calls them.
/// </summary>
public sealed class CommonFunctionsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void A_formula_calling_two_built_in_functions_evaluates_and_a_wrong_argument_type_is_refused()
    {
        using var application = new StartedApplication(_dataFolder);
        var evaluator = new Factory<IConcurrentExpressionEvaluator>().Create(application.Lifetime);
        var parameters = new ExpressionParameters.Builder(1);
        parameters.Add("bar", typeof(string));
        var context = new ExpressionEvaluationContext(parameters.MoveToExpressionParameters(), null);

        Assert.True(evaluator.TryEvaluate("ToUpper(StringReplace({0}, 'a', 'o'))", context, typeof(string), out var result));
        Assert.Equal("BOR", result);
        Assert.True(evaluator.TryEvaluate("Pi()", context, typeof(double), out _));
        Assert.False(evaluator.TryEvaluate("ToUpper(Pi())", context, typeof(string), out _));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            Directory.Delete(_dataFolder, recursive: true);
        }
    }
}
