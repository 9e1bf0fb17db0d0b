using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.CustomDescription;

/// <summary>
/// Names the string property of the same item that gives the property's clarification
/// (description) in the property page.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Property, Inherited = false)]
public sealed class ClarificationFromItemPropertyInPropertyPageAttribute : ClarificationInPropertyPageAttribute
{
    public ClarificationFromItemPropertyInPropertyPageAttribute(string nameOfPropertyProvidingClarification)
    {
        ThrowIf.Argument.IsNull(nameOfPropertyProvidingClarification, nameof(nameOfPropertyProvidingClarification));

        NameOfPropertyProvidingClarification = nameOfPropertyProvidingClarification;
    }

    public string NameOfPropertyProvidingClarification { get; }
}
