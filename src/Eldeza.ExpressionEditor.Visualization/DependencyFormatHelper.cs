/*
 * Helpers for "{n}" dependency placeholders: they split text around placeholders, recognise them
 * and read their number.
 */
using System.Text.RegularExpressions;

namespace Eldeza.ExpressionEditor.Visualization;

public static class DependencyFormatHelper
{
	private const string DependencyPattern = @"(\{\d+\})";

	public static IEnumerable<string> SplitExpression(string expression)
	{
		Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));
		// The capturing group makes Regex.Split keep each placeholder as its own item, so
		// "a{0}{1}" gives "a", "{0}", "", "{1}", "" and the empty items are dropped.
		foreach (string item in Regex.Split(expression, DependencyPattern))
		{
			if (item.Length > 0)
			{
				yield return item;
			}
		}
	}

	public static bool IsDependencyPlaceholder(string text)
	{
		Guard.ThrowIf.Argument.IsNull(text, nameof(text));
		return text.Length >= 3 && text[0] == '{' && text[text.Length - 1] == '}';
	}

	public static bool TryGetDependencyIndex(string placeholder, out int index)
	{
		Guard.ThrowIf.Argument.IsNull(placeholder, nameof(placeholder));
		index = 0;
		return IsDependencyPlaceholder(placeholder) && int.TryParse(placeholder.AsSpan(1, placeholder.Length - 2), out index);
	}
}
