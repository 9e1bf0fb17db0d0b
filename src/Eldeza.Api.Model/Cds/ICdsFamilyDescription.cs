namespace Eldeza.Api.Model.Cds
{
	/// <summary>
	/// Описание семейства параметров (свойств)
	/// </summary>
	public interface ICdsFamilyDescription
	{
		/// <summary>
		/// Property descriptions are keyed by string; the code does not show how the key relates to
		/// the property id.
		/// </summary>
		string Name { get; }

		CdsFamilyId Id { get; }

		Dictionary<string, ICdsPropertyDescription> PropertyDescriptions { get; }
	}
}
