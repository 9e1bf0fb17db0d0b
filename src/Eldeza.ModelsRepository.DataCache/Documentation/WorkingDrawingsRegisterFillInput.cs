namespace Eldeza.ModelsRepository.DataCache.Documentation;

using Eldeza.ModelsRepository.BasicData.Tables;

/// <summary>
/// Information required to fill working drawings register in.
/// </summary>
public sealed record WorkingDrawingsRegisterFillInput : DocumentationRegisterFillInput
{
	/// <summary/>
	/// <param name="content">Contents of the register.</param>
	/// <param name="sheetsTemplate">Template of the sheets table.</param>
	/// <param name="documentsTemplate">Template of the documents table.</param>
	public WorkingDrawingsRegisterFillInput(DocumentationRegisterContent content,
		TableTemplate sheetsTemplate,
		TableTemplate documentsTemplate) : base(content)
	{
		// This check runs only after base(content) has already received the value.
		Guard.ThrowIf.Argument.IsNull(content, nameof(content));
		// Both templates are required; a register fill input is never built without either table
		// template.
		Guard.ThrowIf.Argument.IsNull(sheetsTemplate, nameof(sheetsTemplate));
		Guard.ThrowIf.Argument.IsNull(documentsTemplate, nameof(documentsTemplate));

		// These properties are get-only, so both templates stay fixed for the life of the record.
		SheetsTemplate = sheetsTemplate;
		DocumentsTemplate = documentsTemplate;
	}


	/// <summary>
	/// Gets the template of the sheets table.
	/// </summary>
	public TableTemplate SheetsTemplate {get;}


	/// <summary>
	/// Gets the template of the documents table.
	/// </summary>
	public TableTemplate DocumentsTemplate {get;}
}
