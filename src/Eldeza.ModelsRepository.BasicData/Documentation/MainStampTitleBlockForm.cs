/*
 * Lists the two title-block forms a main stamp can take, with display text from the Strings
 * resources.
 */
using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

[DataEnum("7B9C6D1D-3FFC-4D24-A4C5-44AE7B695A62", false)]
[LocalizeEnum(typeof(Strings), "TitleBlockForm")]
public enum MainStampTitleBlockForm
{
	[DataEnumConstantName(0)][LocalizeEnumMember("TitleBlockForm3", LocalizeMode.Auto)] Form3 = 0,
	/// <summary>
	/// Form5 implicitly gets the value 1 after Form3 = 0, matching its constant index 1.
	/// </summary>
	[DataEnumConstantName(1)][LocalizeEnumMember("TitleBlockForm5", LocalizeMode.Auto)] Form5
}
