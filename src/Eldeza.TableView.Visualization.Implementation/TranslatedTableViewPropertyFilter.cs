/*
 * Wraps a table view property filter expression so that it can be edited as an editor expression
 * and then converted back. The constructor keeps the original expression id. It translates each
 * condition into an editor condition with a freshly generated ExpressionConditionId, and records
 * in _initialConditionIdsMap which original condition id each new id replaced. TranslateBack
 * builds a new table view expression under the stored expression id, with the edited format string
 * and the conditions converted by TranslateConditionsBack.
 */
using System;
using Eldeza.ExpressionEditor;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Extensions;

namespace Eldeza.TableView.Visualization.Implementation;

internal sealed partial class TranslatedTableViewPropertyFilter : ITranslatedPropertyFilter<TableViewPropertyFilterExpression>
{
	/// <summary>
	/// Reused by TranslateBack so the rebuilt expression keeps the identity of the initial one.
	/// </summary>
	private readonly FamilyId _expressionId;
    /// <summary>
    /// Maps each generated editor condition id to the FamilyId of the condition it was translated
    /// from.
    /// </summary>
    private readonly ConstantDictionary<ExpressionConditionId, FamilyId> _initialConditionIdsMap;

	public TranslatedTableViewPropertyFilter(TableViewPropertyFilterExpression initialExpression)
	{
		Guard.ThrowIf.Argument.IsNull(initialExpression, nameof(initialExpression));
        _expressionId = initialExpression.ExpressionId;
        TranslatedExpression = Translate(initialExpression, out _initialConditionIdsMap);
	}

    public EditorPropertyFilterExpression TranslatedExpression { get; }

	public TableViewPropertyFilterExpression TranslateBack(EditorPropertyFilterExpression newExpression)
	{
		Guard.ThrowIf.Argument.IsNull(newExpression, nameof(newExpression));
		return new TableViewPropertyFilterExpression(_expressionId, newExpression.FormatString,
            TranslateConditionsBack(newExpression.Conditions));
	}

	private static EditorPropertyFilterExpression Translate(TableViewPropertyFilterExpression initialExpression,
		out ConstantDictionary<ExpressionConditionId, FamilyId> idsMap)
	{
		ConstantList<EditorPropertyFilterCondition>.Builder newConditions = ConstantList
			.CreateBuilder<EditorPropertyFilterCondition>(initialExpression.Conditions.Count);
		ConstantDictionary<ExpressionConditionId, FamilyId>.Builder newConditionIdsMap = ConstantDictionary
			.CreateBuilder<ExpressionConditionId, FamilyId>(0);
		foreach (TableViewPropertyFilterCondition condition in initialExpression.Conditions)
		{
			// A new id is generated for every condition, so translating the same expression twice
			// yields different editor ids.
			ExpressionConditionId translatedConditionId = ExpressionConditionId.NewId();
			newConditions.Add(new EditorPropertyFilterCondition
				(translatedConditionId, condition.PropertyId, condition.ReferenceValue, condition.Operator));
			newConditionIdsMap.Add(translatedConditionId, condition.ConditionId);
		}
        idsMap = newConditionIdsMap.MoveToConstant();
		return new EditorPropertyFilterExpression(initialExpression.FormatString, newConditions.MoveToConstant());
	}

	/// <summary>
	/// Builds a FamilyId from two new Guids and a default third component.
	/// </summary>
	private static FamilyId CreateFamilyId()
        => new FamilyId(new RepositoryObjectId(new ModelId(Guid.NewGuid()),
            new ModelObjectId(Guid.NewGuid()), default));
}
