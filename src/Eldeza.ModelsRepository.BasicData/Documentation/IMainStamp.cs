/*
 * Declares the main stamp as an appendable predefined family with limited access. It uses its own
 * equality comparer and adds a read-only title-block form to the properties inherited from
 * IStampBase.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

[FacadeComparer(typeof(MainStampEqualityComparer))]
[PredefinedFamily("B199E2DD-7796-4BF8-8DE6-F7AE484DD351", "StampName")]
[FamilyWithLimitedAccess(FamilyAccessibility.Appendable)]
public interface IMainStamp : IStampBase, ISpaceDrawable, IDrawable, IPredefinedFamilyFacade, IFamilyFacadeBase, IMultipleFamilyFacade, IViewDocumentFamily
{
	/// <summary>
	/// This value is read-only and is either Form3 or Form5.
	/// </summary>
	[FamilyProperty("MainStampTitleBlockForm", "TitleBlockForm", "StampName", PropertyEditMode.ReadOnly)]
	MainStampTitleBlockForm TitleBlockForm { get; }
}
