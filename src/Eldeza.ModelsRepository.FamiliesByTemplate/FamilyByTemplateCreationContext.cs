/*
 * Bundles, as a positional record with init-only properties, the inputs for creating families from
 * a template: target product instances with matched layout ids, target and template view ids,
 * template view state and scale, and the template's graphic symbols and leaders.
 */
using System.Collections.Generic;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.FamiliesByTemplate
{
	/// <summary>
	/// Record equality covers all eight components, and the two IEnumerable members are compared
	/// with their own Equals, which for most collections is reference equality, so equal items in
	/// different sequence instances still make contexts unequal.
	/// </summary>
	public sealed record FamilyByTemplateCreationContext(IEnumerable<ProductInstanceWithAttachedLayoutIds> TargetInstancesWithMatchedLayoutIds,
														 	  ViewId TargetViewId,
														 	  ViewId DwgTemplateViewId,
														 	  ViewWithCurrentDwgTemplateState ViewWithCurrentDwgTemplateState,
														 	  PositiveScalar DwgTemplateViewDocumentScale,
														 	  IEnumerable<ReadOnlyViewPredefinedFamily<IGraphicSymbol>> GraphicSymbolsOfDwgTemplate,
														 	  IEnumerable<ReadOnlyViewPredefinedFamily<ILeaderBase>> LeadersOfDwgTemplate,
														 	  StateOfViewWithLeadersByTemplate StateOfDwgTemplateViewWithLeadersByTemplate);
}
