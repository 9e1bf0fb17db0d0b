using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ExpressionEditor;

/// <summary>
/// A property filter expression as the expression editor edits it: the format string with one
/// "{n}" placeholder per condition, n being the condition's position in <see cref="Conditions"/>.
/// </summary>
public sealed class EditorPropertyFilterExpression : IFilterExpression<EditorPropertyFilterCondition>
{
    public EditorPropertyFilterExpression(string formatString, ConstantList<EditorPropertyFilterCondition> conditions)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(conditions.IsValid);
        Guard.ThrowIf.Argument.IsNull(formatString);
        FormatString = formatString;
        Conditions = conditions;
    }

    public string FormatString { get; }

    public ConstantList<EditorPropertyFilterCondition> Conditions { get; }
}
