/*
 * Evaluates formulas through the started application's expression evaluator, whose arguments are
 * positional parameters referenced as {0}, {1} and so on. It also calls three enum functions
 * directly with an empty evaluation context. The evaluator tests start a full application in a
 * temporary folder, and Dispose deletes that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Eldeza.Container.Implementation;
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.CommonFunctions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ExpressionEvaluator.CommonFunctions: the built-in formula functions as the started application's evaluator calls them.
/// </summary>
public sealed class CommonFunctionsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void A_formula_calling_two_built_in_functions_evaluates_and_a_wrong_argument_type_is_refused()
    {
        using var application = new StartedApplication(_dataFolder);
        var evaluator = new Factory<IConcurrentExpressionEvaluator>().Create(application.Lifetime);
        // Space for one parameter, which becomes {0} with the value "bar".
        var parameters = new ExpressionParameters.Builder(1);
        parameters.Add("bar", typeof(string));
        var context = new ExpressionEvaluationContext(parameters.MoveToExpressionParameters(), null);

        // StringReplace turns "bar" into "bor", and ToUpper then gives "BOR".
        Assert.True(evaluator.TryEvaluate("ToUpper(StringReplace({0}, 'a', 'o'))", context, typeof(string), out var result));
        Assert.Equal("BOR", result);
        Assert.True(evaluator.TryEvaluate("Pi()", context, typeof(double), out _));
        // Pi yields a number, which ToUpper does not accept, so TryEvaluate returns false instead
        // of a result.
        Assert.False(evaluator.TryEvaluate("ToUpper(Pi())", context, typeof(string), out _));
    }

    [Fact]
    public void The_perimeter_of_a_round_profile_is_pi_times_its_diameter()
    {
        using var application = new StartedApplication(_dataFolder);
        var evaluator = new Factory<IConcurrentExpressionEvaluator>().Create(application.Lifetime);
        // Three parameters in order: the profile type as {0}, then two lengths of 0.2 m as {1} and
        // {2}.
        var parameters = new ExpressionParameters.Builder(3);
        parameters.Add(PipeProfileType.Ellipse, typeof(PipeProfileType));
        parameters.Add(Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(0.2)), typeof(Length));
        parameters.Add(Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(0.2)), typeof(Length));
        var context = new ExpressionEvaluationContext(parameters.MoveToExpressionParameters(), null);

        Assert.True(evaluator.TryEvaluate("Perimeter({0}, {1}, {2})", context, typeof(Length), out var result));
        // An ellipse with both axes 0.2 m is a circle whose perimeter is π·0.2 ≈ 0.6283 m,
        // compared to nine decimal places.
        Assert.Equal(Math.PI * 0.2, ValueObjectsAccess.Meter.ValueInMeter(((Length)result!).Meter), 9);
    }

    [Fact]
    public void A_collection_of_enum_values_is_written_as_the_names_of_the_values_it_holds()
    {
        var context = new ExpressionEvaluationContext(new ExpressionParameters.Builder(0).MoveToExpressionParameters(), null);
        var values = new List<PipeProfileType> { PipeProfileType.Ellipse };

        // A one-element collection is written exactly as its single value is, so the separator
        // never appears.
        Assert.Equal(new EnumToStringFunction<PipeProfileType>().Evaluate(context, PipeProfileType.Ellipse),
            new EnumCollectionToStringFunction<IReadOnlyList<PipeProfileType>, PipeProfileType>().Evaluate(context, values, "; "));
    }

    [Fact]
    public void A_collection_of_enum_values_holding_a_value_sorts_before_one_that_lacks_it()
    {
        var context = new ExpressionEvaluationContext(new ExpressionParameters.Builder(0).MoveToExpressionParameters(), null);
        var function = new EnumCollectionToSortingPriorityFunction<IReadOnlyList<PipeProfileType>, PipeProfileType>();

        var holding = function.Evaluate(context, new List<PipeProfileType> { PipeProfileType.Ellipse });
        var lacking = function.Evaluate(context, new List<PipeProfileType>());

        // Ordinal comparison: the key of the collection that holds the value must come before the
        // key of the empty one.
        Assert.True(string.CompareOrdinal(holding, lacking) < 0, $"{holding} | {lacking}");
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
