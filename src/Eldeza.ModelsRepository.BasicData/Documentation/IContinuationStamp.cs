/*
 * Declares the continuation stamp as a predefined family that is appendable but has limited
 * access. It is compared through a dedicated equality comparer and adds a read-only title-block
 * form to the shared stamp properties.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

[FacadeComparer(typeof(ContinuationStampEqualityComparer))]
[PredefinedFamily("745BC2E1-F36C-456B-9320-814CC2744CDA", "StampName")]
[FamilyWithLimitedAccess(FamilyAccessibility.Appendable)]
public interface IContinuationStamp : IStampBase, ISpaceDrawable, IDrawable, IPredefinedFamilyFacade, IFamilyFacadeBase, IMultipleFamilyFacade, IViewDocumentFamily
{
	/// <summary>
	/// This value is read-only, and the enum's only value is Form6.
	/// </summary>
	[FamilyProperty("ContinuationStampTitleBlockForm", "TitleBlockForm", "StampName", PropertyEditMode.ReadOnly)]
	ContinuationStampTitleBlockForm TitleBlockForm { get; }
}
