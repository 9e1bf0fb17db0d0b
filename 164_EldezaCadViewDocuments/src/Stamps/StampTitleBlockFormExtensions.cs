using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.CadViewDocuments.Stamps;

internal static class StampTitleBlockFormExtensions
{
	/// <summary>
	/// Maps a title block form to the matching table kind. Any form other than the four listed
	/// throws ArgumentOutOfRangeException.
	/// </summary>
	public static StampTableKind ToStampTableKind(this StampTitleBlockForm titleBlockForm) =>
		titleBlockForm switch
		{
			StampTitleBlockForm.StampTableTitle => StampTableKind.Title,
			StampTitleBlockForm.MainForm3       => StampTableKind.MainForm3,
			StampTitleBlockForm.MainForm5       => StampTableKind.MainForm5,
			StampTitleBlockForm.MainForm6       => StampTableKind.MainForm6,
			_                                   => throw new ArgumentOutOfRangeException(nameof(titleBlockForm), titleBlockForm, null)
		};
}
