/*
 * Tests ConcurrentDependencyRemover, which rewrites the {n} placeholders of a formula so that
 * unused dependencies are dropped and the rest are renumbered in order of first use. It also tests
 * CustomFunctionValidator, which accepts a public function class and throws for a private one. The
 * Map stub serves as both the registration map and its only registration info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container.RegistrationValidation;
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.CommonFunctions;
using Eldeza.ExpressionEvaluator.Implementation;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.ExpressionEvaluator.Implementation: the rules beside the evaluator: a formula's dependencies renumbered, and the custom function classes the
/// start accepts (Eldeza.ExpressionEvaluator.CommonFunctions's are public). The evaluator's own rules go through the started application (Eldeza.Tests).
/// </summary>
public sealed class ExpressionEvaluatorTests
{
    [Fact]
    public void Unused_dependencies_are_dropped_and_the_rest_renumbered()
    {
        // Trace: {2} is met first and becomes {0}, and {0} becomes {1}; "b" is never referenced
        // and drops out, leaving c, a.
        var expression = new ConcurrentDependencyRemover().CleanupDependencies("{2}+{0}+{2}", ConstantList.Create("a", "b", "c"), out var cleaned);
        Assert.Equal("{0}+{1}+{0}", expression);
        Assert.Equal(new[] { "c", "a" }, cleaned.AsReadOnly());
    }

    [Fact]
    public void A_renumbered_expression_longer_than_the_given_one_is_written_whole()
    {
        // {1}..{10} become {0}..{9}, and {0}, first met eleventh, becomes {10}, so each of its
        // eleven three-character uses grows by one character. The output is therefore longer than
        // the input.
        var expression = "{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}" + string.Concat(Enumerable.Repeat("{0}", 11));
        // Twelve dependencies, 0 to 11, are given, and index 11 is never referenced, so eleven
        // remain.
        var cleaned = new ConcurrentDependencyRemover().CleanupDependencies(expression, ConstantList.CreateBuilder(Enumerable.Range(0, 12)).MoveToConstant(), out var dependencies);
        Assert.Equal("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}" + string.Concat(Enumerable.Repeat("{10}", 11)), cleaned);
        Assert.Equal(11, dependencies.Count);
    }

    [Fact]
    public void A_registered_custom_function_class_that_is_not_public_is_refused()
    {
        // SqrtFunction is public and passes without throwing.
        new CustomFunctionValidator().Validate(new Map(typeof(SqrtFunction)));
        Assert.Throws<InvalidOperationException>(() => new CustomFunctionValidator().Validate(new Map(typeof(HiddenFunction))));
    }

    /// <summary>
    /// Carries the custom function attribute but is a private nested class.
    /// </summary>
    [CustomFunction]
    private sealed class HiddenFunction;

    /// <summary>
    /// Registers itself as its own single component; TryGetRegistrationFor throws, so the test
    /// breaks if the validator looks up a registration by type.
    /// </summary>
    private sealed class Map(Type componentType) : IRegistrationMap, IRegistrationInfo
    {
        public IReadOnlyList<IRegistrationInfo> RegistrationInfos => [this];

        public IReadOnlyDictionary<Type, IReadOnlyList<Type>> DerivedTypesMap => new Dictionary<Type, IReadOnlyList<Type>>();

        public Type ComponentType => componentType;

        public bool IsSingleInstance => false;

        public IReadOnlyList<IDependency> Dependencies => [];

        public bool TryGetRegistrationFor(Type type, out IRegistrationInfo registrationInfo) => throw new NotSupportedException();
    }
}
