/*
 * Declares the SpecificationOrder family for view documents, which maps instance ids to integer
 * positions.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Specification
{
    [PredefinedFamily("{8D153BA6-DA77-453e-9C3B-AD8D1DC2A3EC}", "SpecificationOrder")]
    [FacadeComparer(typeof(SpecificationOrderEqualityComparer))]
    public interface ISpecificationOrder : IViewDocumentFamily, ISingleFamilyFacade
    {
        /// <summary>
        /// The edit mode is default(PropertyEditMode), the enum's zero value, and no lock state is
        /// passed; the dictionary itself may be null.
        /// </summary>
        [FamilyProperty("Order", "SpecificationOrder", "ViewParameters", default(PropertyEditMode))]
        IReadOnlyDictionary<InstanceId, int>? Order { get; }
    }
}
