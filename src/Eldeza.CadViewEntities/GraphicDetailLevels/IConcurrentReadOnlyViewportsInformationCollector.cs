/*
 * Exposes per-key viewport information as an immutable dictionary that later writes cannot change.
 */
using System.Collections.Immutable;

namespace Eldeza.CadViewEntities.GraphicDetailLevels;

public interface IConcurrentReadOnlyViewportsInformationCollector<TKey>
{
	ImmutableDictionary<TKey, ViewportInformation> ViewportInformations { get; }
}
