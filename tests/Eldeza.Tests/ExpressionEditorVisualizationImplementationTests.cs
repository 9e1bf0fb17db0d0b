/*
 * Tests the property filter expression evaluator built from the application's expression evaluator
 * and a project lifetime's preparer. Each test makes a project lifetime straight from the
 * application lifetime, registering only the configuration and its location, with no project
 * opened. Conditions compare an int property value with a reference value, and the expression
 * format refers to them by index as {0}, {1} and so on.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CommonValueObjects;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ExpressionEditor;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.Implementation;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ExpressionEditor.Visualization.Implementation: a property filter expression prepared by the project lifetime's preparer and evaluated for a
/// property value. The preparer's splitter takes the conditions' texts from
/// Eldeza.ExpressionEditor.Visualization.Implementation's converter.
/// </summary>
public sealed class ExpressionEditorVisualizationImplementationTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_filter_expression_holds_for_a_value_as_its_conditions_compare_it_and_a_blank_one_for_any()
    {
        using var application = new StartedApplication(_dataFolder);
        // The project configuration points at this folder, so it is created here; Dispose deletes
        // it without checking.
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        // The expression evaluator comes from the application lifetime and the preparer from the
        // project lifetime.
        var evaluator = new ConcurrentPropertyFilterExpressionEvaluator<EditorPropertyFilterCondition, ExpressionConditionId>(
            new Factory<IConcurrentExpressionEvaluator>().Create(application.Lifetime),
            new Factory<IFilterExpressionToEvaluationPreparer<EditorPropertyFilterCondition, ExpressionConditionId>>().Create(project));
        // {0} is equal to 5 and {1} is greater than 10.
        var conditions = ConstantList.Create(Condition(ComparisonOperator.Equal, 5), Condition(ComparisonOperator.Greater, 10));

        // 5 meets {0}, 12 meets {1}, and 7 meets neither, giving true, true, false.
        Assert.Equal(new[] { true, true, false }, new[] { 5, 12, 7 }.Select(v => evaluator.Evaluate(v, Expression("{0} or {1}", conditions), EmptyObjectWithEveryFamily.Instance, null)));
        // A blank format holds for any value: 7 fails both conditions yet the result is true.
        Assert.True(evaluator.Evaluate(7, Expression(" ", conditions), EmptyObjectWithEveryFamily.Instance, null));
        Assert.True(evaluator.CanEvaluate(Expression("{0} or not {1}", conditions)));
        // A format ending in an operator cannot be evaluated.
        Assert.False(evaluator.CanEvaluate(Expression("{0} or", conditions)));
    }

    [Fact]
    public async Task A_condition_whose_formula_cannot_be_evaluated_leaves_the_next_condition_in_its_own_place()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var evaluator = new ConcurrentPropertyFilterExpressionEvaluator<EditorPropertyFilterCondition, ExpressionConditionId>(
            new Factory<IConcurrentExpressionEvaluator>().Create(application.Lifetime),
            new Factory<IFilterExpressionToEvaluationPreparer<EditorPropertyFilterCondition, ExpressionConditionId>>().Create(project));
        // The formula refers to an empty field id, so it has no property to evaluate against.
        var overMissingProperty = new EditorPropertyFilterCondition(ExpressionConditionId.NewId(), new DataValueFieldId("Flow"),
            new ReferenceValue(ReferenceValueType.Formula, new TypedObject(0, typeof(int)),
                new ReferenceValueFormula("{0} * 2", ConstantList.Create(NestedFamilyFieldIdInHierarchy.Empty))), ComparisonOperator.Equal);
        var conditions = ConstantList.Create(overMissingProperty, Condition(ComparisonOperator.Greater, 10));

        // With 12, {1} holds and the result is true, which needs not {0} to be true, so the failed
        // condition counts as false while {1} still means the Greater-10 condition; with 7, {1}
        // fails and so does the result.
        Assert.Equal(new[] { true, false }, new[] { 12, 7 }.Select(v => evaluator.Evaluate(v, Expression("not {0} and {1}", conditions), EmptyObjectWithEveryFamily.Instance, null)));
    }

    public void Dispose()
    {
        StartedApplication.DeleteDataFolder(_dataFolder);
    }

    private static EditorPropertyFilterExpression Expression(string format, ConstantList<EditorPropertyFilterCondition> conditions) => new(format, conditions);

    /// <summary>
    /// A constant reference value with an empty formula, over the field "Flow".
    /// </summary>
    private static EditorPropertyFilterCondition Condition(ComparisonOperator @operator, int value) => new(ExpressionConditionId.NewId(), new DataValueFieldId("Flow"),
        new ReferenceValue(ReferenceValueType.Constant, new TypedObject(value, typeof(int)), ReferenceValueFormula.Empty), @operator);
}
