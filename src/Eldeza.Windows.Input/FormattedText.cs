using System;
using System.Linq;
using System.Windows.Documents;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Windows.Input;

using Text = System.Windows.Documents.Run;

/// <summary>
/// Represents a text with additional <see cref="TextFormat"/>.
/// </summary>
public sealed class FormattedText : IEquatable<FormattedText>
{
    /// <summary>
    /// An empty text.
    /// </summary>
    public static readonly FormattedText Empty = new(ConstantList<FormattedTextPart>.Empty);

    /// <summary>
    /// Creates a new instance of text without any <see cref="TextFormat"/> applied.
    /// </summary>
    /// <param name="text">The <see cref="Text"/>.</param>
    public FormattedText(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text);

        Parts = ConstantList.Create(
            new FormattedTextPart(text, TextFormat.None));
        
        Text = text;
    }

    /// <summary>
    /// Creates a new instance of text with specified <paramref name="part"/>.
    /// </summary>
    /// <param name="part">The <see cref="Text"/> <see cref="FormattedTextPart"/>.</param>
    public FormattedText(FormattedTextPart part)
    {
        Guard.ThrowIf.Argument.IsNull(part);

        Parts = ConstantList.Create(part);
        Text = part.Text;
    }

    /// <summary>
    /// Creates a new instance of text with specified <paramref name="parts"/>.
    /// </summary>
    /// <param name="parts">The <see cref="Text"/> <see cref="FormattedTextPart"/>s.</param>
    public FormattedText(ConstantList<FormattedTextPart> parts)
    {
        // A default ConstantList struct is rejected, because joining its parts would fail.
        Guard.ThrowIf.Argument.IsStructNotInitialized(parts.IsValid);

        Parts = parts;
        // A null separator joins the parts directly; parts "ab" and "c" give Text "abc".
        Text = string.Join(
            null,
            parts.AsEnumerable().Select(p => p.Text));
    }

    /// <summary>
    /// Creates a full <see cref="Text"/> from its parts.
    /// </summary>
    public string Text { get; }

    /// <summary>
    /// This text decomposed into parts.
    /// </summary>
    public ConstantList<FormattedTextPart> Parts { get; }

    /// <summary>
    /// Creates a new instance of this text formatted as "italic".
    /// </summary>
    public static FormattedText CreateItalic(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text);

        TextFormatter.FormattedTextBuilder builder = TextFormatter.CreateBuilder();
        builder.AppendItalic(text);
        return builder.Build();
    }

    public bool Equals(FormattedText? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Comparing Text as well as Parts lets two objects with the same text but split into
        // different parts count as unequal.
        return string.Equals(Text, other.Text, StringComparison.Ordinal) &&
            Parts.SequenceEqual(other.Parts);
    }

    public override bool Equals(object? obj)
    {
        return ReferenceEquals(this, obj) || obj is FormattedText other && Equals(other);
    }

    public override int GetHashCode()
    {
        // Parts is hashed as a whole value, so equal sequences give equal hashes only if
        // ConstantList hashes by its content.
        return HashCode.Combine(Text, Parts);
    }
}
