namespace Eldeza.Api.Model;

/// <summary>
/// A property description whose family is set when the family description is made.
/// </summary>
internal interface IExchangePropertyDescriptionInternal : IExchangePropertyDescription
{
    /// <summary>
    /// The family the property belongs to.
    /// </summary>
    new IExchangeFamilyDescription FamilyDescription { get; set; }
}
