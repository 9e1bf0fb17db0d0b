using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Constructions;

/// <summary>
/// Facade of the hidden family that marks an instance whose own binding, written in its product, points to a
/// construction outside the product's construction tree; it has no properties.
/// </summary>
[PredefinedFamily("{C6074A71-14D3-41ED-B5C4-76D6AE95C29C}", "ConstructionBindingOutsideTree")]
[FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
public interface IConstructionBindingOutsideTree : ISingleFamilyFacade;
