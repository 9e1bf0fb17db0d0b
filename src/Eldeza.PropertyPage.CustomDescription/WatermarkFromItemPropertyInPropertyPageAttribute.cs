using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.CustomDescription;

/// <summary>
/// Names the property of the same item whose value the property page shows as the watermark of
/// the property's empty editor.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Property, Inherited = false)]
public sealed class WatermarkFromItemPropertyInPropertyPageAttribute : WatermarkInPropertyPageAttribute
{
    public WatermarkFromItemPropertyInPropertyPageAttribute(string nameOfPropertyProvidingWatermark)
    {
        ThrowIf.Argument.IsNull(nameOfPropertyProvidingWatermark, nameof(nameOfPropertyProvidingWatermark));

        NameOfPropertyProvidingWatermark = nameOfPropertyProvidingWatermark;
    }

    public string NameOfPropertyProvidingWatermark { get; }
}
