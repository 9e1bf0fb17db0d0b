/*
 * Tests for the numbering functions DocumentationNumbering and SheetOrDocumentNumber. The test
 * starts its own application in a fresh temp folder. Each context carries a dictionary of numbers
 * by instance as {0}, a manual number as {1}, and the family the formula is evaluated for. The
 * expected results show that the number is looked up by that family, that a non-empty manual
 * number is returned in place of the looked-up one, and that a family with no entry gives an empty
 * string. Dispose removes the folder after the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Eldeza.Container.Implementation;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.DataProvider;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ExpressionEvaluator.CommonFunctions: the numbering functions a stamp's and a sheet's number formulas call, through the started application's
/// evaluator, with the family the formula is evaluated for in the context as Eldeza.ModelsRepository.Implementation's property values give it.
/// </summary>
public sealed class ExpressionFunctionsTests : IDisposable
{
    /// <summary>
    /// Unique temp folder per test instance, deleted in Dispose.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void A_number_is_looked_up_by_the_family_the_formula_is_evaluated_for_and_a_manual_number_wins()
    {
        using var application = new StartedApplication(_dataFolder);
        var evaluator = new Factory<IConcurrentExpressionEvaluator>().Create(application.Lifetime);
        var stamp = NewFamily();
        // The dictionary is keyed by the family's untyped id, which is the key the lookup is
        // expected to match.
        var numbers = new Dictionary<InstanceId, string> { [stamp.AsUntyped()] = "3" };

        Assert.True(evaluator.TryEvaluate("DocumentationNumbering({0})", Context(stamp, numbers, ""), typeof(string), out var number));
        Assert.True(evaluator.TryEvaluate("SheetOrDocumentNumber({0}, {1})", Context(stamp, numbers, ""), typeof(string), out var automatic));
        // The manual number "3a" is not empty, so it is returned instead of the looked-up "3".
        Assert.True(evaluator.TryEvaluate("SheetOrDocumentNumber({0}, {1})", Context(stamp, numbers, "3a"), typeof(string), out var manual));
        // A fresh family has no entry in the dictionary, so the number comes back empty.
        Assert.True(evaluator.TryEvaluate("DocumentationNumbering({0})", Context(NewFamily(), numbers, ""), typeof(string), out var unnumbered));
        Assert.Equal(("3", "3", "3a", ""), (number, automatic, manual, unnumbered));
    }

    /// <summary>
    /// Random model and object Guids, so a new family is never in the dictionary unless a test adds
    /// it.
    /// </summary>
    private static FamilyId NewFamily() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    private static ExpressionEvaluationContext Context(FamilyId family, IReadOnlyDictionary<InstanceId, string> numbers, string manualNumber)
    {
        var parameters = new ExpressionParameters.Builder(2);
        parameters.Add(numbers, typeof(IReadOnlyDictionary<InstanceId, string>));
        parameters.Add(manualNumber, typeof(string));
        // The third argument is the family the functions number; the parameters fill {0} and {1}
        // in the order they are added.
        return new ExpressionEvaluationContext(parameters.MoveToExpressionParameters(), null, family);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
