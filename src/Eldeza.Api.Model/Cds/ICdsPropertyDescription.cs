/*
 * Describes one property by its id, owning family, value type, name, category, clarification and
 * list of allowed values.
 */
namespace Eldeza.Api.Model.Cds
{
	public interface ICdsPropertyDescription : IEquatable<ICdsPropertyDescription>
	{
		string Id { get; }

		CdsFamilyId FamilyId { get; }

		ICdsFamilyDescription FamilyDescription { get; }

		Type PropertyType { get; }

		string Name { get; }

		string CategoryName { get; }

		string Clarification { get; }

		IReadOnlyList<string> RangeValidValues { get; }
	}
}
