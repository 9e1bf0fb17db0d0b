/*
 * Returns the properties of a facade that are visible or references, ordered by name using a
 * natural sort.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using NaturalSort.Extension;

namespace Eldeza.FamiliesExplorer
{
    [InstancePerRequest(typeof (IProjectLifetimeTag))]
    sealed class VisibleOrReferencePropertiesOrderer : IVisibleOrReferencePropertiesOrderer
    {
        /// <summary>
        /// The comparison is ordinal and natural, so "Pipe2" sorts before "Pipe10", and letter case
        /// is not folded.
        /// </summary>
        private readonly NaturalSortComparer _comparer = new(StringComparison.Ordinal);
        public IEnumerable<IPropertyData> SelectAndOrder(IFamilyFacadeData facadeData)
        {
            ThrowIf.Argument.IsNull(facadeData, nameof (facadeData));

            // Filtering and sorting are deferred: they run when the caller enumerates the result,
            // and again on every enumeration.
            return facadeData.Properties.AsEnumerable()
                             .Where(property => property.IsVisibleOrReference())
                             .OrderBy(property => property.Name, _comparer);
        }
    }
}
