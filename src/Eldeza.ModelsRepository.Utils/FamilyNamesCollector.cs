/*
 * Looks up each requested facade id in a product, collects the names of the families it finds, and
 * returns them sorted.
 */
using System;
using System.Collections.Generic;
using NaturalSort.Extension;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Utils {
	internal static class FamilyNamesCollector {

		public static ConstantList<string> CollectSortedFamilyNames(IReadOnlyProduct familiesSource, IReadOnlyList<FamilyFacadeId> familyIds) {
			Guard.ThrowIf.Argument.IsNull(familyIds);
			Guard.ThrowIf.Argument.IsNull(familiesSource);

			var familyNames = ConstantList.CreateBuilder<string>();
			foreach (var familyId in familyIds.ToReadOnly()) {
				// Ids with no matching family are skipped, so the result can be shorter than
				// familyIds.
				var readOnlyProductFamily = familiesSource.FirstOrDefaultFamily(familyId);
				if (readOnlyProductFamily != null)
					familyNames.Add(readOnlyProductFamily.Value.FamilyDescription.Name);
			}

			// Natural ordering compares embedded numbers by value, ignoring case, so "wall 2"
			// sorts before "Wall 10".
			familyNames.Sort(new NaturalSortComparer(StringComparison.OrdinalIgnoreCase));
			return familyNames.MoveToConstant();
		}
	}
}
