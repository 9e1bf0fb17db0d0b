/*
 * A reference value for masking, with its type and an optional range; Empty has no value, the
 * object type and no range.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Functional;

namespace Eldeza.TableView.DataProvider;

internal readonly record struct MaskReferenceValue(
	object Value,
	Type Type,
	Optional<RangeValues> RangeValues)
{
	public static readonly MaskReferenceValue Empty = new(Optional<object>.None, typeof(object), Optional<RangeValues>.None);
}
