using System.Collections.Generic;
using System.Text;

namespace Eldeza.Constructions.ClientCommands;

/// <summary>
/// A text shown to the user whose parts are plain text or names of objects and constructions.
/// </summary>
public sealed class TextWithNames
{
    private readonly (string Text, bool IsName)[] _parts;

    private TextWithNames((string Text, bool IsName)[] parts)
    {
        _parts = parts;
    }

    /// <summary>
    /// The text with no parts.
    /// </summary>
    public static TextWithNames Empty { get; } = new([]);

    /// <summary>
    /// Gets the whole text, names included.
    /// </summary>
    public string Text
    {
        get
        {
            var builder = new StringBuilder();
            foreach (var part in _parts)
                builder.Append(part.Text);
            return builder.ToString();
        }
    }

    /// <summary>
    /// Gets whether the text has nothing to show.
    /// </summary>
    public bool IsEmpty => Text.Length == 0;

    /// <summary>
    /// A plain text.
    /// </summary>
    public static TextWithNames Plain(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text, nameof(text));
        return text.Length == 0 ? Empty : new TextWithNames([(text, false)]);
    }

    /// <summary>
    /// A name.
    /// </summary>
    public static TextWithNames Name(string name)
    {
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        return new TextWithNames([(name, true)]);
    }

    /// <summary>
    /// The format's text with its items <c>{0}</c>, <c>{1}</c>, ... replaced by the given texts, their names kept.
    /// </summary>
    public static TextWithNames Format(string format, params TextWithNames[] args)
    {
        Guard.ThrowIf.Argument.IsNull(format, nameof(format));
        Guard.ThrowIf.Argument.IsNull(args, nameof(args));

        var parts = new List<(string Text, bool IsName)>();
        var plain = new StringBuilder();
        for (var i = 0; i < format.Length; i++)
        {
            var c = format[i];
            // Doubled braces stand for a brace itself, as in string.Format.
            if ((c == '{' || c == '}') && i + 1 < format.Length && format[i + 1] == c)
            {
                plain.Append(c);
                i++;
                continue;
            }

            var end = c == '{' ? format.IndexOf('}', i + 1) : -1;
            if (end < 0 || !int.TryParse(format.AsSpan(i + 1, end - i - 1), out var index))
            {
                plain.Append(c);
                continue;
            }

            if (index >= args.Length)
                throw new FormatException($"The format '{format}' names item {index} of {args.Length}");

            AddPlain(parts, plain);
            parts.AddRange(args[index]._parts);
            i = end;
        }

        AddPlain(parts, plain);
        return new TextWithNames(parts.ToArray());
    }

    /// <summary>
    /// The texts one after another with the separator between them.
    /// </summary>
    public static TextWithNames Join(string separator, IEnumerable<TextWithNames> texts)
    {
        Guard.ThrowIf.Argument.IsNull(separator, nameof(separator));
        Guard.ThrowIf.Argument.IsNull(texts, nameof(texts));

        var parts = new List<(string Text, bool IsName)>();
        var isFirst = true;
        foreach (var text in texts)
        {
            if (!isFirst && separator.Length > 0)
                parts.Add((separator, false));
            parts.AddRange(text._parts);
            isFirst = false;
        }

        return new TextWithNames(parts.ToArray());
    }

    /// <inheritdoc/>
    public override string ToString() => Text;

    private static void AddPlain(List<(string Text, bool IsName)> parts, StringBuilder plain)
    {
        if (plain.Length == 0)
            return;
        parts.Add((plain.ToString(), false));
        plain.Clear();
    }
}
