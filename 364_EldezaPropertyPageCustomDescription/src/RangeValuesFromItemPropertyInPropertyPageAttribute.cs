using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.CustomDescription;

/// <summary>
/// Names the property of the same item whose range values are the property's valid values in the
/// property page.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Property, Inherited = false)]
public sealed class RangeValuesFromItemPropertyInPropertyPageAttribute : System.Attribute
{
    public RangeValuesFromItemPropertyInPropertyPageAttribute(string rangeValuesPropertyName)
    {
        ThrowIf.Argument.IsNull(rangeValuesPropertyName, nameof(rangeValuesPropertyName));

        RangeValuesPropertyName = rangeValuesPropertyName;
    }

    public string RangeValuesPropertyName { get; }
}
