/*
 * Growable list that caches its constant snapshot until the next change.
 */
using Prisarix.Common.CodeConventions.Guard.ThrowIf;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ServerUtils;

internal sealed class ListWithCachedConstantState<T>
{
	private readonly List<T> _list = new();
	private ConstantList<T>? _constantList;

	public void Add(T item)
	{
		// Any addition drops the cached snapshot so the next ToConstant rebuilds it, while
		// repeated ToConstant calls with no change in between return the same cached list.
		_constantList = null;

		_list.Add(item);
	}

	public void AddRange(ConstantList<T> items)
	{
		Argument.IsStructNotInitialized(items.IsValid, nameof(items));

		_constantList = null;

		_list.AddRange(items);
	}

	public ConstantList<T> ToConstant()
	{
		var constantList = _constantList ??= _list.ToConstantList();
		return constantList;
	}
}
