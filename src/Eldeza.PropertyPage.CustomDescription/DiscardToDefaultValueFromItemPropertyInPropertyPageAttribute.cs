using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.CustomDescription;

/// <summary>
/// Names the property of the same item whose value the property page's discard sets the property to.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Property, Inherited = false)]
public sealed class DiscardToDefaultValueFromItemPropertyInPropertyPageAttribute : System.Attribute
{
    public DiscardToDefaultValueFromItemPropertyInPropertyPageAttribute(string nameOfPropertyProvidingDefaultValue)
    {
        ThrowIf.Argument.IsNull(nameOfPropertyProvidingDefaultValue, nameof(nameOfPropertyProvidingDefaultValue));

        NameOfPropertyProvidingDefaultValue = nameOfPropertyProvidingDefaultValue;
    }

    public string NameOfPropertyProvidingDefaultValue { get; }
}
