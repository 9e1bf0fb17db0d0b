/*
 * Builds a specification from its element cache entries, indexed by element Id, together with a
 * per-instance ordering, a specification type and an equipment type order. The element entries are
 * also reported as inner cache entries.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.Guard;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache
{
	public sealed class SpecificationContent : IDataWithInnerEntries
	{
		public SpecificationContent(IReadOnlyList<IDataCacheEntry<ISpecificationElementContent>> specificationElements,
			IReadOnlyDictionary<InstanceId, int> order, SpecificationType type,
			IReadOnlyList<CustomEnumValue> equipmentTypesOrder)
		{
			ThrowIf.Argument.IsNull(specificationElements, nameof(specificationElements));
			ThrowIf.Argument.IsNull(order, nameof(order));
			ThrowIf.Argument.IsNull(equipmentTypesOrder, nameof(equipmentTypesOrder));

			// Each entry is keyed by its own Id, so duplicate Ids make ToDictionary throw and the
			// specification is never built. Order is stored separately and is not checked against
			// these keys.
			Elements = specificationElements.ToDictionary(x => x.Id);
			Order = order;
			Type = type;
			EquipmentTypesOrder = equipmentTypesOrder;
		}

		public IReadOnlyDictionary<InstanceId, IDataCacheEntry<ISpecificationElementContent>> Elements { get; }
		public IReadOnlyDictionary<InstanceId, int> Order { get; }
		public SpecificationType Type { get; }

		public IReadOnlyList<CustomEnumValue> EquipmentTypesOrder { get; }

		/// <summary>
		/// Only the element entries are nested cache entries; Order and EquipmentTypesOrder are
		/// plain values.
		/// </summary>
		public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => Elements.Values;
	}
}
