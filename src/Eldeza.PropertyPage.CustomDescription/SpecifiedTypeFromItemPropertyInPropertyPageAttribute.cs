using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.CustomDescription;

/// <summary>
/// Names the property of the same item that holds the type the property's value is edited as in
/// the property page (for a property declared as object).
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Property, Inherited = false)]
public sealed class SpecifiedTypeFromItemPropertyInPropertyPageAttribute : System.Attribute
{
    public SpecifiedTypeFromItemPropertyInPropertyPageAttribute(string nameOfPropertyProvidingType)
    {
        ThrowIf.Argument.IsNull(nameOfPropertyProvidingType, nameof(nameOfPropertyProvidingType));

        NameOfPropertyProvidingType = nameOfPropertyProvidingType;
    }

    public string NameOfPropertyProvidingType { get; }
}
