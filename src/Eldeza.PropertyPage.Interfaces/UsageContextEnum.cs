namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// Where a property's <see cref="PropertyOrder"/> applies.
/// </summary>
public enum UsageContextEnum
{
    Default,

    Add,

    Additional,

    EmbeddedPropertyGrid
}
