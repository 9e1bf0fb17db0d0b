/*
 * Adds a setter for the owning family description of a property.
 */
namespace Eldeza.Api.Model.Cds
{
    public interface ICdsPropertyDescriptionInternal : ICdsPropertyDescription
    {
        new ICdsFamilyDescription FamilyDescription { get; set; }
    }
}
