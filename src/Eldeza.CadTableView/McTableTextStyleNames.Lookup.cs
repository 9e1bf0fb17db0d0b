using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;

namespace Eldeza.CadTableView
{
	internal readonly ref partial struct McTableTextStyleNames
	{
		/// <summary>
		/// False for default(McTableTextStyleNames), which wraps no names.
		/// </summary>
		public bool IsValid
		{
			get { return _namesByTemplateStyleName.IsValid; }
		}

		/// <summary>
		/// The drawing's name of the template text style, or null when the table names no style of that name
		/// (the cell then takes the table's default style).
		/// </summary>
		/// <param name="templateStyleName">The name of the template text style.</param>
		public string? GetNameOrDefault(string templateStyleName)
		{
			return _namesByTemplateStyleName.TryGetValue(templateStyleName, out var name) ? name : null;
		}
	}
}
