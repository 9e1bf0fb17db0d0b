/*
 * Pairs a family identifier with that family's property descriptions.
 */
namespace Eldeza.Api.Model.Cds
{
	public interface ICdsFamilyDefinition
	{
		CdsFamilyId Id { get; }

		ICdsFamilyDescription Description { get; }
	}
}
