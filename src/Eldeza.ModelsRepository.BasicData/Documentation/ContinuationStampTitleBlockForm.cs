/*
 * Defines the single title-block form a continuation stamp can take, with display text taken from
 * the Strings resources.
 */
using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

[DataEnum("E2D16136-7684-4CE1-8A4E-48FC809B0C5C", false)]
[LocalizeEnum(typeof(Strings), "TitleBlockForm")]
public enum ContinuationStampTitleBlockForm
{
	/// <summary>
	/// Form6 is pinned to 0, matching its constant index.
	/// </summary>
	[DataEnumConstantName(0)][LocalizeEnumMember("TitleBlockForm6", LocalizeMode.Auto)] Form6 = 0
}
