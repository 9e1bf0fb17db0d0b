using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace Eldeza.CommonValueObjects;

/// <summary>
/// File path.
/// </summary>
public sealed partial class FilePath : IEquatable<FilePath>
{
    /// <summary>
    /// Empty path instance.
    /// </summary>
    public static FilePath Empty { get; } = new FilePath(string.Empty, FileExtensions.All);

    /// <summary>
    /// Accepted extensions per kind, written with the leading dot that Path.GetExtension returns.
    /// All has no entry.
    /// </summary>
    [Localizable(false)]
    private static readonly ConstantDictionary<FileExtensions, IReadOnlyList<string>> ExtensionsCollections =
        ConstantDictionary.Create<FileExtensions, IReadOnlyList<string>>(
            (FileExtensions.Dotx, new[] { ".dotx" }),
            (FileExtensions.Dwg, new[] { ".dwg" })
        );

    /// <summary>
    /// The constructor.
    /// </summary>
    /// <param name="path">Path to file.</param>
    /// <param name="extensions">Extensions.</param>
    /// <exception cref="ArgumentException">Thrown when extension is not in os collection.</exception>
    public FilePath(string path, FileExtensions extensions)
    {
        // Only null is rejected. An empty path skips the extension check for every kind.
        Guard.ThrowIf.Argument.IsNull(path);
        // All accepts any extension, so it is never looked up here.
        if (!string.IsNullOrEmpty(path) && extensions != FileExtensions.All)
        {
            // Takes the text after the last dot of the file name, dot included: "plans/site.dwg"
            // gives ".dwg". A name without a dot gives an empty string.
            var providedExtension = Path.GetExtension(path);
            if (!IsExtensionValid(providedExtension, extensions))
            {
                throw new ArgumentException("File extension does not match the list of possible extensions");
            }
        }
        FullPath = path;
        Extensions = extensions;
    }
    
    /// <summary>
    /// Empty instance.
    /// </summary>
    /// <param name="extensions">Extensions.</param>
    public FilePath(FileExtensions extensions)
    {
        // Same state as the main constructor given an empty path, which would skip validation
        // there too.
        Extensions = extensions;
        FullPath = string.Empty;
    }
    
    /// <summary>
    /// File full path.
    /// </summary>
    public string FullPath { get; }
    
    /// <summary>
    /// Possible extensions.
    /// </summary>
    public FileExtensions Extensions { get; }
    
    /// <summary>
    /// Compares two filer paths.
    /// </summary>
    /// <param name="other">File path to compare with.</param>
    public bool Equals(FilePath? other)
    {
        if (other == null)
        {
            return false;
        }
        
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Ordinal comparison of the raw text: "A.dwg" and "a.dwg", or paths differing only in
        // separators, are different values. The hash combines the same two fields.
        return string.Equals(FullPath, other.FullPath, StringComparison.Ordinal) && Extensions == other.Extensions;
    }

    /// <summary>
    /// Compares two filer paths.
    /// </summary>
    /// <param name="obj">File path to compare with.</param>
    public override bool Equals(object? obj) => ReferenceEquals(this, obj) || obj is FilePath other && Equals(other);

    /// <inheritdoc />
    public override int GetHashCode() => HashCode.Combine(FullPath, Extensions);
}
