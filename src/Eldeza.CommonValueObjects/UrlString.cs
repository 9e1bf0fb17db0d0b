using Prisarix.Common.Guard;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CommonValueObjects;

/// <summary>
/// URL string.
/// </summary>
public sealed class UrlString : IEquatable<UrlString>
{
    /// <summary>
    /// Empty instance.
    /// </summary>
    public static readonly UrlString Empty = new UrlString(string.Empty);
    
    /// <summary>
    /// Private, so every instance passes IsStringValid first.
    /// </summary>
    private UrlString(string url)
    {
        Url = url;
    }
    
    /// <summary>
    /// Tries to create a new instance of the <see cref="UrlString"/> from a string with an URL.
    /// </summary>
    /// <param name="url">String with an URL.</param>
    /// <param name="urlString"><see cref="UrlString"/> instance or <see langword="null"/> if conversion fails.</param>
    public static bool TryCreate(string url, [MaybeNullWhen(false)] out UrlString? urlString)
    {
        // Null throws instead of returning false. Only non-null invalid text yields false.
        Guard.ThrowIf.Argument.IsNull(url);
        
        if (IsStringValid(url))
        {
            urlString = new UrlString(url);
            return true;
        }

        urlString = null;
        return false;
    }

    /// <summary>
    /// Creates a new instance of the <see cref="UrlString"/> from a string with an URL.
    /// </summary>
    /// <param name="url">String with an URL.</param>
    /// <exception cref="ArgumentException">Thrown when conversion fails.</exception>
    public static UrlString CreateOrThrow(string url)
    {
        Guard.ThrowIf.Argument.IsNull(url);

        if (IsStringValid(url))
        {
            return new UrlString(url);
        }

        throw new ArgumentException($"Unable to create URL from string \"{url}\"");
    }
    
    /// <summary>
    /// Empty text is valid and equals Empty. Any other string must parse as an absolute URI, so
    /// "docs/index.html" is rejected.
    /// </summary>
    private static bool IsStringValid(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return true;
        }

        return Uri.TryCreate(url, UriKind.Absolute, out _);
    }

    /// <summary>
    /// An URL.
    /// </summary>
    public string Url { get; }

    /// <inheritdoc />
    public override string ToString() => Url;

    /// <inheritdoc />
    public bool Equals(UrlString? other)
    {
        if (other == null)
        {
            return false;
        }
        
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return string.Equals(Url, other.Url, StringComparison.Ordinal);
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is UrlString other && Equals(other);
    }

    /// <inheritdoc />
    public override int GetHashCode() => Url.GetHashCode(StringComparison.Ordinal);
}
