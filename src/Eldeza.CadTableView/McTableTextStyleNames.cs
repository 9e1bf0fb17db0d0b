using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;

namespace Eldeza.CadTableView
{
	/// <summary>
	/// Исправленные имена table-специфичных текстовых стилей шаблона.
	/// </summary>
	[StructShouldBeCheckedBeforeUse("IsValid")]
	internal readonly ref partial struct McTableTextStyleNames
	{
		/// <summary>
		/// Maps each table-specific temporary text style name to the template text style name; the
		/// struct must be checked with IsValid before use, as its attribute requires.
		/// </summary>
		private readonly ReadOnlyDictionary<string, string> _namesByTemplateStyleName;

		/// <summary>
		/// Создаёт исправленные имена table-специфичных текстовых стилей шаблона.
		/// </summary>
		/// <param name="namesByTemplateStyleName">Имена table-специфичных временных текстов, отображённые в имена текстов шаблона.</param>
		public McTableTextStyleNames(ReadOnlyDictionary<string, string> namesByTemplateStyleName)
		{
			// Rejects a default-initialized dictionary struct, so a constructed instance never
			// wraps an uninitialized map.
			Guard.ThrowIf.Argument.IsStructNotInitialized(namesByTemplateStyleName.IsValid, nameof(namesByTemplateStyleName));

			_namesByTemplateStyleName = namesByTemplateStyleName;
		}
	}
}
