using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.CustomDescription;

/// <summary>
/// Names the property of the same item whose value the property page shows as the watermark of
/// the property's empty editor.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Property, Inherited = false)]
public sealed class WatermarkFromItemPropertyInPropertyPageAttribute : System.Attribute
{
    public WatermarkFromItemPropertyInPropertyPageAttribute(string watermarkPropertyName)
    {
        ThrowIf.Argument.IsNull(watermarkPropertyName, nameof(watermarkPropertyName));

        WatermarkPropertyName = watermarkPropertyName;
    }

    public string WatermarkPropertyName { get; }
}
