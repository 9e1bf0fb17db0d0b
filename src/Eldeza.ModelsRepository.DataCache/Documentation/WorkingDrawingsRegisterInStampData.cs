namespace Eldeza.ModelsRepository.DataCache.Documentation;

using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Grips;

/// <summary>
/// Cache data of a table of working drawings in sheet stamp during editing.
/// </summary>
public sealed class WorkingDrawingsRegisterInStampData
		: DocumentationRegisterInStampData<IWorkingDrawingsRegisterInStamp, WorkingDrawingsRegisterTemplateEntries>
		, IWorkingDrawingsRegisterInStampData
{


	/// <summary/>
	public WorkingDrawingsRegisterInStampData(
		DocumentationRegisterInStampEntries<
				IWorkingDrawingsRegisterInStamp,
				WorkingDrawingsRegisterTemplateEntries> entries)
			: base(entries)
	{
		// This check runs only after base(entries) has already received the value.
		Guard.ThrowIf.Argument.IsNull(entries, nameof(entries));
	}
}
