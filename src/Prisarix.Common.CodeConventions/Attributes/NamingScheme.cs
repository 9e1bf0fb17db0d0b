namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// A scheme a type's member names follow.
/// </summary>
public enum NamingScheme
{
    PascalCase,
}
