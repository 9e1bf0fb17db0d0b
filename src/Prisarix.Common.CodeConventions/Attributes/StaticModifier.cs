namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Whether a <see cref="NanoClassAttribute"/> class is meant to be static.
/// </summary>
public enum StaticModifier
{
    NotStatic
}
