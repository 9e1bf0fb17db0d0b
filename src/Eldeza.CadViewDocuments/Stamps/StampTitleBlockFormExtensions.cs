/*
 * Maps a stamp title block form onto the stamp table kind used for its main table.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.CadViewDocuments.Stamps;

internal static class StampTitleBlockFormExtensions
{
	/// <summary>
	/// Title maps to Title, and forms 3, 5 and 6 map to the matching main forms; any other value,
	/// including an undefined cast, throws ArgumentOutOfRangeException.
	/// </summary>
	public static StampTableKind ToStampTableKind(this StampTitleBlockForm titleBlockForm) =>
		titleBlockForm switch
		{
			StampTitleBlockForm.Title           => StampTableKind.Title,
			StampTitleBlockForm.Form3           => StampTableKind.MainForm3,
			StampTitleBlockForm.Form5           => StampTableKind.MainForm5,
			StampTitleBlockForm.Form6           => StampTableKind.MainForm6,
			_                                   => throw new ArgumentOutOfRangeException(nameof(titleBlockForm), titleBlockForm, null)
		};
}
