using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.CustomDescription;

/// <summary>
/// Names the property of the same item whose range values are the property's valid values in the
/// property page.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Property, Inherited = false)]
public sealed class RangeValuesFromItemPropertyInPropertyPageAttribute : System.Attribute
{
    public RangeValuesFromItemPropertyInPropertyPageAttribute(string rangeValidValuesPropertyName)
    {
        ThrowIf.Argument.IsNull(rangeValidValuesPropertyName, nameof(rangeValidValuesPropertyName));

        RangeValidValuesPropertyName = rangeValidValuesPropertyName;
    }

    public string RangeValidValuesPropertyName { get; }
}
