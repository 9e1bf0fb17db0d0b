/*
 * Declares a product (type size) as a property container that tracks the families it includes and
 * excludes, the instances made from it and an optional model id.
 * ValidateExcludedFamilyDescriptions checks the exclusions.
 */
using System.Collections.Generic;

using Eldeza.Api.Model.Models;

namespace Eldeza.Api.Model.Cds
{
	/// <summary>
	/// Типоразмер
	/// </summary>
	public interface ICdsProduct : IPropertyContainer
	{
		IReadOnlyCollection<ICdsFamilyDescription> FamilyDescriptions { get; }

		IReadOnlyCollection<ICdsFamilyDescription> ExcludedFamilyDescriptions { get; }

		IReadOnlyList<ICdsProductInstance> ProductInstances { get; }

		ICdsProductInstance NewProductInstance(ICdsProduct product);

		void AddFamilyDescription(ICdsFamilyDescription familyDescription);

		void ExcludeFamilyDescription(ICdsFamilyDescription familyDescription);

		CdsModelId? ModelId { get; set; }

		void ValidateExcludedFamilyDescriptions();
	}
}
