using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Prisarix.ObjectLib.ASU.Db.Marking;

/// <summary>
/// Нумерация позиций по формуле обозначения.
/// </summary>
public sealed class NumberedMark
{
// Заместитель номера в формуле: по нему находится приставка перед номером.

private const string Probe = "\u0001";

private readonly System.Func<string, string> _designationOf;
private readonly string _prefix;

public NumberedMark(
	System.Func<string, string> designationOf
	)
{
	Guard.ThrowIf.Argument.IsNull(designationOf);

	string probed = designationOf(Probe);
	int mark = probed.IndexOf(Probe, System.StringComparison.Ordinal);

	// A formula that drops the number gives no probe position; the whole output becomes the prefix
	// and the number is simply appended.
	_prefix = mark < 0
		? probed
		: probed[.. mark];
	_designationOf = mark < 0
		? number => probed + number
		: designationOf;
}

// Позиция по номеру.

public string Of(int number)
{
	return _designationOf(number.ToString(CultureInfo.InvariantCulture));
}

// Номер, если позиция составлена по этой формуле; null — позиция не по
// формуле.
//
public int? NumberIn(string designation)
{
	Guard.ThrowIf.Argument.IsNull(designation);

	int? number = Read(designation);

	// Round-trip check: only a designation the formula would produce again from the number counts,
	// so leading zeros ("A-007") or a case-insensitive near-match with different suffix text are
	// rejected.
	return number is int one &&
		string.Equals(Of(one), designation, System.StringComparison.CurrentCultureIgnoreCase)
			? one
			: null;
}

// Номер для новой позиции: следующий после наибольшего взятого по формуле,
// иначе с единицы.

public int Next(
	IEnumerable<string> taken
	)
{
	Guard.ThrowIf.Argument.IsNull(taken);

	// Max over nullable ints skips nulls and yields null when nothing matched or the sequence is
	// empty, which gives 1. At int.MaxValue the increment overflows without a checked context.
	int? highest = taken
		.Select(mark => Read(mark))
		.Max();

	return highest is int highestNumber
		? highestNumber + 1
		: 1;
}

private int? Read(
	string designation
	)
{
	if (!designation.StartsWith(_prefix, System.StringComparison.CurrentCultureIgnoreCase))
		return null;

	int digits = 0;

	// Scans only ASCII digits right after the prefix; the formula is re-applied to them below, so
	// trailing text is allowed only if the formula itself produces it.
	while (_prefix.Length + digits < designation.Length &&
			designation[_prefix.Length + digits] is >= '0' and <= '9')
		digits++;

	string text = designation.Substring(_prefix.Length, digits);

	// NumberStyles.None refuses signs and spaces; an empty digit run or one too long for int fails
	// here and yields null.
	return int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out int number) &&
			string.Equals(_designationOf(text), designation, System.StringComparison.CurrentCultureIgnoreCase)
		? number
		: null;
}
}
