/*
 * Tests the property filter expression window's view model and the splitter that turns an
 * expression into display pieces. The view model is made by the project lifetime's factory over a
 * conditions view model for one int property, Flow. Check saves a single typed piece, runs the
 * check command and returns the validity flag. The splitter test supplies its own converter so
 * that condition texts are predictable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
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
using Eldeza.ExpressionEditor.Visualization.Resources;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ExpressionEditor.Visualization.ViewModel;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.TemplateConfigurationTreeView;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ExpressionEditor.Visualization: the property filter expression window's view model as the project lifetime hands it out, checking
/// expressions through Eldeza.ExpressionEditor.Visualization.Implementation's filter evaluator. The splitter is shown with condition texts of its own.
/// </summary>
public sealed class ExpressionEditorVisualizationTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_expression_view_model_checks_the_typed_expression_through_the_expression_evaluator()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        // An int property named Flow, visible, with no enum values.
        var property = new PropertyData("Flow", "", new DataValueFieldId("Flow"), new Factory<IConcurrentTypeDefinitionSchema>().Create(project).GetTypeDefinition(typeof(int)),
            "", Array.Empty<CustomEnumValue>(), PropertyEditMode.Visible, null);
        // The conditions view model starts with no conditions, so any condition piece in an
        // expression is unknown to it.
        var conditions = new Factory<IPropertyData, IEnumerable<EditorPropertyFilterCondition>, ITemplateConfigurationTreeViewPropertyFilterItem, IPropertyFilterConditionsViewModel>()
            .Create(project, property, Array.Empty<EditorPropertyFilterCondition>(), new EmptyTemplateConfigurationTreePropertyFilterItem());
        // Starts from an empty expression with no conditions.
        var viewModel = new Factory<EditorPropertyFilterExpression, IPropertyFilterConditionsViewModel, IPropertyFilterExpressionViewModel>()
            .Create(project, new EditorPropertyFilterExpression(string.Empty, ConstantList<EditorPropertyFilterCondition>.Empty), conditions);

        // A pure comparison text with no conditions is valid.
        Assert.True(Check(viewModel, new EditorTextPropertyFilterExpressionSubstring("1 < 2 and 3 > 2")));
        // An incomplete comparison fails, and the error becomes ExpressionIsInvalid.
        Assert.False(Check(viewModel, new EditorTextPropertyFilterExpressionSubstring("1 < ")));
        Assert.Equal(Strings.ExpressionIsInvalid, ((IDataErrorInfo)viewModel).Error);
        // The condition id is new and not among the conditions view model's conditions, so the
        // expression is refused as unavailable even though the piece reports no error.
        Assert.False(Check(viewModel, new EditorPropertyFilterConditionSubstring(ExpressionConditionId.NewId(), "[= 1]", hasError: false)));
        Assert.Equal(Strings.ExpressionContainsUnavailableElements, ((IDataErrorInfo)viewModel).Error);
    }

    [Fact]
    public void A_filter_expression_splits_into_its_text_line_breaks_and_condition_tokens()
    {
        var first = new EditorPropertyFilterCondition(ExpressionConditionId.NewId(), new DataValueFieldId("Flow"),
            new ReferenceValue(ReferenceValueType.Constant, new TypedObject(1, typeof(int)), ReferenceValueFormula.Empty), ComparisonOperator.Equal);
        var second = new EditorPropertyFilterCondition(ExpressionConditionId.NewId(), new DataValueFieldId("Flow"),
            new ReferenceValue(ReferenceValueType.Constant, new TypedObject(2, typeof(int)), ReferenceValueFormula.Empty), ComparisonOperator.Greater);
        var splitter = new EditorPropertyFilterSubstringSplitter(new OperatorAndValueText(), new EditorNewLinePropertyFilterExpressionSubstringCreator(),
            new EditorTextPropertyFilterExpressionSubstringCreator(), new EditorPropertyFilterConditionSubstringCreator());

        // The format names the second condition first, with a line break before the first.
        var pieces = splitter.ExpressionToSubstrings(new EditorPropertyFilterExpression("{1} or" + Environment.NewLine + "{0}",
            ConstantList.Create(first, second))).ToList();

        // Each placeholder becomes a condition piece whose text is the converter's output in
        // brackets, the line break becomes its own piece with empty text, and " or" stays text
        // with its leading space.
        Assert.Equal(new[] { "[Greater 2]", " or", "", "[Equal 1]" }, pieces.Select(p => p.Text));
        // {1} picks the second condition in list order.
        Assert.Equal(second.ConditionId, ((EditorPropertyFilterConditionSubstring)pieces[0]).ConditionId);
    }

    private static bool Check(IPropertyFilterExpressionViewModel viewModel, IEditorPropertyFilterExpressionSubstring typed)
    {
        // Marks the expression changed, then saves the single piece before the command checks it.
        viewModel.ExpressionIsChanged();
        viewModel.SaveExpression(ConstantList.Create(typed), false);
        viewModel.CheckExpressionCommand.Execute(null);
        return viewModel.IsExpressionValid;
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private sealed class OperatorAndValueText : IPropertyFilterConditionToStringConverter
    {
        public bool TryConvert(IFilterExpressionCondition condition, out string converted)
        {
            // The operator's enum name followed by the constant value, e.g. "Greater 2"; only the
            // constant is read.
            converted = $"{condition.Operator} {condition.ReferenceValue.ConstantValue.Value}";
            // Conversion always succeeds.
            return true;
        }
    }
}
