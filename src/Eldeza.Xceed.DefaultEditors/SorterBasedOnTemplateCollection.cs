using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Xceed.DefaultEditors
{
	/// <summary>
	/// Orders shown texts by the position of the template entry whose display name they are; texts
	/// that name no entry follow in their own order.
	/// </summary>
	public static class SorterBasedOnTemplateCollection
	{
		public static IEnumerable<TItem> SortItems<TItem, TTemplate>(ConstantList<TItem> items,
			IEnumerable<TTemplate> templateCollection,
			Func<TTemplate, string> displayNameSelector)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
			Guard.ThrowIf.Argument.IsNull(templateCollection, nameof(templateCollection));
			Guard.ThrowIf.Argument.IsNull(displayNameSelector, nameof(displayNameSelector));

			var positions = new Dictionary<string, int>(StringComparer.Ordinal);
			foreach (var template in templateCollection)
			{
				positions.TryAdd(displayNameSelector(template), positions.Count);
			}

			// OrderBy is stable, so texts at the same position keep their order.
			return items.AsReadOnly()
				.OrderBy(item => item is not null && positions.TryGetValue(item.ToString() ?? string.Empty, out var position)
					? position
					: int.MaxValue)
				.ToList();
		}
	}
}
