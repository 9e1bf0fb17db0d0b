using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.Documentation
{
	/// <summary>
	///		Содержимое ведомости документации.
	/// </summary>
	public sealed record DocumentationRegisterContent
	{
		/// <summary>
		///		Инициализирует новый экземпляр класса
		///		<see cref="DocumentationRegisterContent"/>.
		/// </summary>
		/// <param name="mainSetSheets">
		///		Листы основного комплекта.
		/// </param>
		/// <param name="mainSetDocuments">
		///		Документы основного комплекта.
		/// </param>
		/// <param name="referenceDocuments">
		///		Справочные документы.
		/// </param>
		/// <param name="attachedDocuments">
		///		Приложенные документы.
		/// </param>
		public DocumentationRegisterContent(
			ConstantList<SheetRegisterEntry> mainSetSheets,
			ConstantList<DocumentRegisterEntry> mainSetDocuments,
			ConstantList<DocumentRegisterEntry> referenceDocuments,
			ConstantList<DocumentRegisterEntry> attachedDocuments)
		{
			// Each list is a struct; a default value would pass a null check, so IsValid is tested
			// to reject uninitialized lists.
			Guard.ThrowIf.Argument.IsStructNotInitialized(mainSetSheets.IsValid, nameof(mainSetSheets));
			Guard.ThrowIf.Argument.IsStructNotInitialized(mainSetDocuments.IsValid, nameof(mainSetDocuments));
			Guard.ThrowIf.Argument.IsStructNotInitialized(referenceDocuments.IsValid, nameof(referenceDocuments));
			// Empty lists are valid, so a register may have no sheets or documents in any section.
			Guard.ThrowIf.Argument.IsStructNotInitialized(attachedDocuments.IsValid, nameof(attachedDocuments));

			// Assignment happens only after all four guards pass, so a failed check never leaves a
			// partly built register.
			this.MainSetSheets = mainSetSheets;
			this.MainSetDocuments = mainSetDocuments;
			this.ReferenceDocuments = referenceDocuments;
			this.AttachedDocuments = attachedDocuments;
		}

		/// <summary>
		///		Получает листы основного комплекта.
		/// </summary>
		public ConstantList<SheetRegisterEntry> MainSetSheets { get; }

		/// <summary>
		///		Получает документы основного комплекта.
		/// </summary>
		public ConstantList<DocumentRegisterEntry> MainSetDocuments { get; }

		/// <summary>
		///		Получает справочные документы.
		/// </summary>
		public ConstantList<DocumentRegisterEntry> ReferenceDocuments { get; }
		
		/// <summary>
		///		Получает приложенные документы.
		/// </summary>
		public ConstantList<DocumentRegisterEntry> AttachedDocuments { get; }
	}
}
