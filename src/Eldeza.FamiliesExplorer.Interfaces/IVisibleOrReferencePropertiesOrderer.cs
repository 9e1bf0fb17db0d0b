using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.FamiliesExplorer.Interfaces;

/// <summary>
/// Picks a family's properties a filter may name (the visible ones and the references to other
/// objects) in the order they are shown.
/// </summary>
public interface IVisibleOrReferencePropertiesOrderer
{
    /// <summary>
    /// Gives the family's visible or reference properties, ordered by name.
    /// </summary>
    IEnumerable<IPropertyData> SelectAndOrder(IFamilyFacadeData facadeData);
}
