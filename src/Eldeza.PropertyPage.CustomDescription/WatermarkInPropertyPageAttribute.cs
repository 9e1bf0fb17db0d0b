namespace Eldeza.PropertyPage.CustomDescription;

/// <summary>
/// The watermark the property page shows in the property's empty editor; its kinds say where the text comes from.
/// </summary>
public abstract class WatermarkInPropertyPageAttribute : System.Attribute
{
}
