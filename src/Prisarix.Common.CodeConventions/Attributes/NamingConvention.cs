namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Form a type's name follows.
/// </summary>
public enum NamingConvention
{
    /// <summary>
    /// A noun phrase naming what the type is.
    /// </summary>
    NounPhrase,
}
