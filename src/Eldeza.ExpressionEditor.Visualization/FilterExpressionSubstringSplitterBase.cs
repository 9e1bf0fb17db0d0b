/*
 * Walks a filter expression's format string and yields pieces in order. Each "{n}" that names an
 * existing condition becomes that condition's piece, and other text is split on line breaks into
 * text and newline pieces. A condition is first rendered to text by the injected converter, then
 * handed with its index to CreateSubstring, which each subclass implements. Pieces are produced
 * lazily, so the converter and creators run only during enumeration.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEditor.Visualization;

/// <summary>
/// Splits a filter expression's format string into text, newline and condition pieces.
/// </summary>
public abstract class FilterExpressionSubstringSplitterBase<TExpression, TCondition, TExpressionSubstring> :
	IExpressionToSubstringSplitter<TExpression, TExpressionSubstring>
	where TExpression : IFilterExpression<TCondition>
	where TCondition : IFilterExpressionCondition
	where TExpressionSubstring : IExpressionSubstring
{
	/// <summary>
	/// Matches braces around digits, such as "{12}", and the capturing group keeps each match as
	/// its own split item.
	/// </summary>
	private const string RegexPattern = @"({\d+}{1})";
	private readonly IPropertyFilterConditionToStringConverter _converter;
	private readonly IExpressionSubstringCreator<Eldeza.Functional.None, TExpressionSubstring>
		_newLineSubstringCreator;

	private readonly IExpressionSubstringCreator<string, TExpressionSubstring> _textSubstringCreator;

	protected FilterExpressionSubstringSplitterBase(IPropertyFilterConditionToStringConverter converter,
		IExpressionSubstringCreator<Eldeza.Functional.None, TExpressionSubstring> newLineSubstringCreator,
		IExpressionSubstringCreator<string, TExpressionSubstring> textSubstringCreator)
	{
		Guard.ThrowIf.Argument.IsNull(converter, nameof(converter));
		Guard.ThrowIf.Argument.IsNull(textSubstringCreator, nameof(textSubstringCreator));
		Guard.ThrowIf.Argument.IsNull(newLineSubstringCreator, nameof(newLineSubstringCreator));

		_newLineSubstringCreator = newLineSubstringCreator;
		_textSubstringCreator = textSubstringCreator;
		_converter = converter;
	}

	public IEnumerable<TExpressionSubstring> ExpressionToSubstrings(TExpression expression)
	{
		// The format string's "{n}" placeholders become the pieces of the conditions they number;
		// the text between them becomes text pieces, a line break in it a newline piece.
		foreach (string part in Regex.Split(expression.FormatString, RegexPattern))
		{
			// With two conditions, "{5}" is not a condition, so it falls through and is shown as
			// literal text.
			if (TryGetConditionSerialNumber(part, out int index) && index < expression.Conditions.Count)
			{
				// If the converter cannot render the condition, nothing is yielded for it.
				if (TryGetSubstring(expression, index, out var substring))
				{
					yield return substring;
				}

				continue;
			}

			// Splitting on Environment.NewLine, "x<NL><NL>y" gives text x, newline, newline, text
			// y. Empty lines add no text piece, and an empty part yields nothing.
			string[] lines = part.Split(Environment.NewLine);
			for (int i = 0; i < lines.Length; i++)
			{
				if (i > 0)
				{
					yield return _newLineSubstringCreator.Create(Eldeza.Functional.None.Value);
				}

				if (lines[i].Length > 0)
				{
					yield return _textSubstringCreator.Create(lines[i]);
				}
			}
		}
	}

	private bool TryGetSubstring(TExpression expression, int index, [MaybeNullWhen(false)] out
		TExpressionSubstring substring)
	{
		var condition = expression.Conditions[index];
		if (_converter.TryConvert(condition, out string text))
		{
			substring = CreateSubstring(condition, text, index);
			return true;
		}
		substring = default;
		return false;
	}

	private bool TryGetConditionSerialNumber(string text, out int conditionSerialNumberInPropertyFilter)
	{
		// Text of two characters or fewer, such as "{}", is rejected, and digits that overflow int
		// fail TryParse.
		if (text.Length <= 2 || text.First() != '{' || text.Last() != '}')
		{
			conditionSerialNumberInPropertyFilter = default;
			return false;
		}
		return int.TryParse(text.AsSpan(1, text.Length - 2), out conditionSerialNumberInPropertyFilter);
	}

	protected abstract TExpressionSubstring CreateSubstring(TCondition condition, string conditionText,
		int conditionSerialNumberInPropertyFilter);
}
