using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

/// <summary>
/// Source texts of a stamp, mapped to the concrete data fields, from which the values are taken.
/// </summary>
public sealed class StampSourceTexts
{
	/// <summary>
	/// Only the constructor sets this map, so instances never change after construction.
	/// </summary>
	private readonly ConstantDictionary<DataValueFieldId, string> _textsByField;


	/// <summary/>
	public StampSourceTexts(ConstantDictionary<DataValueFieldId, string> textsByField)
	{
		// A default ConstantDictionary struct is not valid, so an uninitialised map is rejected
		// here instead of failing on later use.
		Guard.ThrowIf.Argument.IsStructNotInitialized(textsByField.IsValid, nameof(textsByField));
		_textsByField = textsByField;
	}

	/// <summary>
	/// The text of the field, empty when the source has none for it.
	/// </summary>
	public string GetText(DataValueFieldId fieldId)
		=> _textsByField.TryGetValue(fieldId, out var text) ? text : string.Empty;
}
