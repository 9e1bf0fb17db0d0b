/*
 * Checks that ExpressionParameters.Builder keeps values, types and optional valid ranges aligned
 * by index, and that a custom function declared through the generic ICustomFunction interface
 * reports its argument and result types from that interface's type arguments.
 */
using System;
using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.ExpressionEvaluator: the evaluator's parameter lists and the signature a custom function reports.
/// </summary>
public sealed class ExpressionEvaluatorContractsTests
{
    /// <summary>
    /// The type arguments give two inputs, string and int, and a string result; Evaluate appends
    /// the number's text to the string.
    /// </summary>
    private sealed class Concat : ICustomFunction<string, int, string>
    {
        public string Name => "Concat";
        public string Description => "";
        public string Evaluate(ExpressionEvaluationContext evaluationContext, string arg1, int arg2) => arg1 + arg2;
    }

    [Fact]
    public void ParametersStayIndexAligned()
    {
        var builder = new ExpressionParameters.Builder(0);
        builder.Add(1.5, typeof(double));
        builder.Add("x", typeof(string), RangeValues.Empty);
        var context = new ExpressionEvaluationContext(builder.MoveToExpressionParameters(), null);
        Assert.Equal(new object[] { 1.5, "x" }, context.ParameterValues.AsReadOnly());
        Assert.Equal(new[] { typeof(double), typeof(string) }, context.ParameterTypes.AsReadOnly());
        // The first value was added without a range, so slot 0 holds none, while slot 1 holds the
        // very RangeValues.Empty instance that was passed in.
        Assert.False(context.RangesValidValues[0].HasValue);
        Assert.Same(RangeValues.Empty, context.RangesValidValues[1].Value);
    }

    [Fact]
    public void CustomFunctionReportsItsArgumentTypesInOrderAndItsResultType()
    {
        IDocumentableFunction function = new Concat();
        // The reported types follow the order of the interface's type arguments: string, then int.
        Assert.Equal(new[] { typeof(string), typeof(int) }, function.ParameterTypes);
        Assert.Equal(typeof(string), function.ReturnType);
    }
}
