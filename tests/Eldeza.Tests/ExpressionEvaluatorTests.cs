/*
 * Tests for the formula evaluator that the started application hands out, all sharing one started
 * application through an xUnit class fixture that is created once for the class and disposed after
 * its last test. Each formula refers to its values by placeholder index, such as {0}, and gets
 * them from an evaluation context that Context builds from the values' runtime types. The checks
 * cover evaluation, compilation and parsing to a logical expression, and each refused input is
 * expected to come back as false, not as an exception.
 */
using System;
using System.IO;
using Eldeza.Container.Implementation;
using Eldeza.ExpressionEvaluator;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ExpressionEvaluator.Implementation: the rules the evaluator's formulas rest on, through the evaluator the started application hands out, with
/// Eldeza.ExpressionEvaluator.CommonFunctions's functions and converters as the start registers them.
/// </summary>
public sealed class ExpressionEvaluatorTests : IClassFixture<ExpressionEvaluatorTests.StartedEvaluator>
{
    /// <summary>
    /// The evaluator is taken from the fixture, so every test in the class uses the same instance.
    /// </summary>
    private readonly IConcurrentExpressionEvaluator _evaluator;

    public ExpressionEvaluatorTests(StartedEvaluator started)
    {
        _evaluator = started.Evaluator;
    }

    [Fact]
    public void A_custom_function_takes_a_primitive_argument_of_another_type_and_an_unknown_name_is_refused()
    {
        // Sqrt(4) gives 2 and {0} is the double 0.5, so the formula yields 2.5.
        Assert.True(_evaluator.TryEvaluate("Sqrt(4) + {0}", Context(0.5), typeof(double), out var result));
        Assert.Equal(2.5, result);
        // Thrice is not a registered function, so evaluation returns false.
        Assert.False(_evaluator.TryEvaluate("Thrice({0})", Context(0.5), typeof(double), out _));
    }

    [Fact]
    public void A_built_in_function_is_evaluated()
    {
        Assert.True(_evaluator.TryEvaluate("if({0} > 1, \"big\", \"small\")", Context(3.0), typeof(string), out var result));
        Assert.Equal("big", result);
    }

    [Fact]
    public void One_formula_compiles_for_each_set_of_parameter_types()
    {
        // The same text is evaluated once with an int parameter and once with a double parameter;
        // 3 * 2 and 2.5 * 2 give 6.0 and 5.0 as doubles.
        Assert.True(_evaluator.TryEvaluate("{0} * 2", Context(3), typeof(double), out var fromInt));
        Assert.True(_evaluator.TryEvaluate("{0} * 2", Context(2.5), typeof(double), out var fromDouble));
        Assert.Equal((6.0, 5.0), (fromInt, fromDouble));
    }

    [Fact]
    public void A_result_not_of_the_target_type_is_refused()
    {
        // A quoted text is not a double, so compiling it fails; a blank formula compiles for a
        // string target but not for a double target.
        Assert.False(_evaluator.TryCompile("'text'", Context(), typeof(double)));
        Assert.True(_evaluator.TryCompile(" ", Context(), typeof(string)));
        Assert.False(_evaluator.TryCompile(" ", Context(), typeof(double)));
    }

    [Fact]
    public void An_infinite_result_and_a_placeholder_past_the_values_are_refused()
    {
        // 3.0 / 0 is positive infinity in double arithmetic; it is refused and the out result
        // stays null.
        Assert.False(_evaluator.TryEvaluate("{0} / 0", Context(3.0), typeof(double), out var result));
        Assert.Null(result);
        // Only one value is given, so the placeholder {1} points past the end of the values.
        Assert.False(_evaluator.TryEvaluate("{1}", Context(3.0), typeof(double), out _));
    }

    [Fact]
    public void A_function_call_at_the_root_is_reported_with_its_name()
    {
        // Parsing needs no context; a root call comes back as an IFunction that carries its
        // identifier, and an incomplete "1 +" does not parse.
        Assert.True(_evaluator.TryGetLogicalExpression("Sqrt(4)", out var function));
        Assert.Equal("Sqrt", Assert.IsAssignableFrom<IFunction>(function).Identifier);
        Assert.True(_evaluator.TryGetLogicalExpression("1 + 2", out var usual));
        Assert.IsAssignableFrom<IUsualExpression>(usual);
        Assert.False(_evaluator.TryGetLogicalExpression("1 +", out _));
    }

    /// <summary>
    /// Builds a context with one parameter per value, each typed by value.GetType(), so a null
    /// value would throw a NullReferenceException.
    /// </summary>
    private static ExpressionEvaluationContext Context(params object[] values)
    {
        var parameters = new ExpressionParameters.Builder(values.Length);
        foreach (var value in values)
        {
            parameters.Add(value, value.GetType());
        }

        return new ExpressionEvaluationContext(parameters.MoveToExpressionParameters(), null);
    }

    /// <summary>
    /// One started application for the class's rules, freed after its last test.
    /// </summary>
    public sealed class StartedEvaluator : IDisposable
    {
        /// <summary>
        /// Each fixture gets its own folder under the temp path, named with a fresh Guid in "N"
        /// format (32 hex digits, no hyphens).
        /// </summary>
        private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));
        private readonly StartedApplication _application;

        public StartedEvaluator()
        {
            _application = new StartedApplication(_dataFolder);
            // The evaluator is resolved from the application's lifetime, so it lives as long as
            // the application does.
            Evaluator = new Factory<IConcurrentExpressionEvaluator>().Create(_application.Lifetime);
        }

        public IConcurrentExpressionEvaluator Evaluator { get; }

        public void Dispose()
        {
            // The application is disposed before its data folder is deleted.
            _application.Dispose();
            if (Directory.Exists(_dataFolder))
            {
                StartedApplication.DeleteDataFolder(_dataFolder);
            }
        }
    }
}
