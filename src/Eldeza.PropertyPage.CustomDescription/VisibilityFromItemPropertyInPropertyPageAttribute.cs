using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.CustomDescription;

/// <summary>
/// Names the boolean property of the same item that tells whether the property is shown in the
/// property page.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Property, Inherited = false)]
public sealed class VisibilityFromItemPropertyInPropertyPageAttribute : System.Attribute
{
    public VisibilityFromItemPropertyInPropertyPageAttribute(string nameOfPropertyProvidingVisibility)
    {
        ThrowIf.Argument.IsNull(nameOfPropertyProvidingVisibility, nameof(nameOfPropertyProvidingVisibility));

        NameOfPropertyProvidingVisibility = nameOfPropertyProvidingVisibility;
    }

    public string NameOfPropertyProvidingVisibility { get; }
}
