// Stand-in for Xbim.IO.Step21 (Xbim toolkit, not served): a small ISO 10303-21 (STEP physical
// file) tokenizer for the records IFC files hold: #n=NAME(args); with $, *, numbers, 'strings',
// .ENUMS., #refs, (lists) and TYPED(values).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Xbim.Common.Exceptions;

namespace Xbim.IO.Step21
{
    /// <summary>A reference to another record (#n).</summary>
    internal readonly record struct StepReference(int Label);

    /// <summary>An enumeration value (.NAME.).</summary>
    internal readonly record struct StepEnum(string Name);

    /// <summary>A value given with its defined type, as in IFCLABEL('x').</summary>
    internal sealed record StepTypedValue(string TypeName, object? Value);

    /// <summary>One data record: label, entity name and its raw attribute values.</summary>
    internal sealed record StepRecord(int Label, string EntityName, List<object?> Arguments);

    /// <summary>The parsed file: schema names from the header and the data records.</summary>
    internal sealed record StepFile(IReadOnlyList<string> Schemas, IReadOnlyList<StepRecord> Records);

    internal sealed class StepParser
    {
        private readonly string _text;
        private int _position;

        private StepParser(string text)
        {
            _text = text;
        }

        public static StepFile Parse(string text)
        {
            var parser = new StepParser(text);
            return parser.ParseFile();
        }

        private StepFile ParseFile()
        {
            int header = IndexOfKeyword("HEADER;", 0);
            int data = IndexOfKeyword("DATA;", 0);
            if (!_text.TrimStart().StartsWith("ISO-10303-21;", StringComparison.Ordinal) || header < 0 || data < 0)
            {
                throw new XbimException("The file is not an ISO 10303-21 file.");
            }
            // From the header, only the FILE_SCHEMA names are kept here; FILE_DESCRIPTION and
            // FILE_NAME are skipped, whereas Xbim keeps the whole header on the model.
            var schemas = new List<string>();
            int fileSchema = IndexOfKeyword("FILE_SCHEMA", header);
            if (fileSchema >= 0 && fileSchema < data)
            {
                _position = fileSchema + "FILE_SCHEMA".Length;
                SkipWhitespace();
                if (ParseValue() is List<object?> outer && outer.Count > 0 && outer[0] is List<object?> names)
                {
                    foreach (object? name in names)
                    {
                        schemas.Add(name as string ?? string.Empty);
                    }
                }
            }
            _position = data + "DATA;".Length;
            var records = new List<StepRecord>();
            while (true)
            {
                SkipWhitespace();
                if (Peek() != '#')
                {
                    break;
                }
                records.Add(ParseRecord());
            }
            return new StepFile(schemas, records);
        }

        private StepRecord ParseRecord()
        {
            _position++;
            int label = (int)ParseInteger();
            Expect('=');
            SkipWhitespace();
            if (Peek() == '(')
            {
                throw new XbimException($"Complex entity instance #{label} is not supported.");
            }
            string name = ParseKeyword();
            SkipWhitespace();
            var arguments = (List<object?>)ParseList();
            Expect(';');
            return new StepRecord(label, name, arguments);
        }

        private object? ParseValue()
        {
            SkipWhitespace();
            char c = Peek();
            switch (c)
            {
                case '$':
                case '*':
                    _position++;
                    return null;
                case '#':
                    _position++;
                    return new StepReference((int)ParseInteger());
                case '\'':
                    return ParseString();
                case '.':
                    return ParseEnum();
                case '(':
                    return ParseList();
                default:
                    if (char.IsLetter(c))
                    {
                        string typeName = ParseKeyword();
                        SkipWhitespace();
                        Expect('(');
                        object? value = ParseValue();
                        Expect(')');
                        return new StepTypedValue(typeName, value);
                    }
                    return ParseNumber();
            }
        }

        private object ParseList()
        {
            Expect('(');
            var items = new List<object?>();
            SkipWhitespace();
            if (Peek() == ')')
            {
                _position++;
                return items;
            }
            while (true)
            {
                items.Add(ParseValue());
                SkipWhitespace();
                char c = _text[_position++];
                if (c == ')')
                {
                    return items;
                }
                if (c != ',')
                {
                    throw new XbimException($"Unexpected '{c}' at {_position - 1}.");
                }
            }
        }

        private object ParseEnum()
        {
            int end = _text.IndexOf('.', _position + 1);
            string name = _text.Substring(_position + 1, end - _position - 1);
            _position = end + 1;
            return name switch
            {
                "T" => true,
                "F" => false,
                _ => new StepEnum(name)
            };
        }

        private string ParseString()
        {
            var builder = new StringBuilder();
            _position++;
            while (true)
            {
                char c = _text[_position++];
                if (c == '\'')
                {
                    if (_position < _text.Length && _text[_position] == '\'')
                    {
                        builder.Append('\'');
                        _position++;
                        continue;
                    }
                    return StepText.Decode(builder.ToString());
                }
                builder.Append(c);
            }
        }

        private object ParseNumber()
        {
            int start = _position;
            while (_position < _text.Length && "+-0123456789.Ee".IndexOf(_text[_position]) >= 0)
            {
                _position++;
            }
            string token = _text.Substring(start, _position - start);
            if (token.Length == 0)
            {
                throw new XbimException($"Unexpected '{Peek()}' at {start}.");
            }
            return token.IndexOfAny(new[] { '.', 'E', 'e' }) >= 0
                ? double.Parse(token, NumberStyles.Float, CultureInfo.InvariantCulture)
                : long.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private long ParseInteger() => Convert.ToInt64(ParseNumber(), CultureInfo.InvariantCulture);

        private string ParseKeyword()
        {
            int start = _position;
            while (_position < _text.Length && (char.IsLetterOrDigit(_text[_position]) || _text[_position] == '_'))
            {
                _position++;
            }
            return _text.Substring(start, _position - start).ToUpperInvariant();
        }

        private void Expect(char expected)
        {
            SkipWhitespace();
            if (_position >= _text.Length || _text[_position] != expected)
            {
                throw new XbimException($"'{expected}' expected at {_position}.");
            }
            _position++;
        }

        private char Peek() => _position < _text.Length ? _text[_position] : '\0';

        private void SkipWhitespace()
        {
            while (_position < _text.Length)
            {
                if (char.IsWhiteSpace(_text[_position]))
                {
                    _position++;
                }
                else if (_text[_position] == '/' && _position + 1 < _text.Length && _text[_position + 1] == '*')
                {
                    int end = _text.IndexOf("*/", _position + 2, StringComparison.Ordinal);
                    _position = end < 0 ? _text.Length : end + 2;
                }
                else
                {
                    return;
                }
            }
        }

        private int IndexOfKeyword(string keyword, int start) => _text.IndexOf(keyword, start, StringComparison.Ordinal);
    }

    /// <summary>The \X2\hhhh\X0\ escape STEP uses for characters outside ASCII.</summary>
    internal static class StepText
    {
        /// <summary>
        /// Only the \X2\hhhh\X0\ escape is decoded, four hex digits per character. Other ISO
        /// 10303-21 escapes such as \X\hh, \X4\ and \S\ stay in the text as written, unlike Xbim,
        /// which decodes them.
        /// </summary>
        public static string Decode(string text)
        {
            if (!text.Contains("\\X2\\", StringComparison.Ordinal))
            {
                return text;
            }
            var builder = new StringBuilder();
            var position = 0;
            while (position < text.Length)
            {
                int start = text.IndexOf("\\X2\\", position, StringComparison.Ordinal);
                if (start < 0)
                {
                    builder.Append(text, position, text.Length - position);
                    break;
                }
                builder.Append(text, position, start - position);
                int end = text.IndexOf("\\X0\\", start, StringComparison.Ordinal);
                string hex = text.Substring(start + 4, end - start - 4);
                for (var i = 0; i + 4 <= hex.Length; i += 4)
                {
                    builder.Append((char)Convert.ToInt32(hex.Substring(i, 4), 16));
                }
                position = end + 4;
            }
            return builder.ToString();
        }

        public static string Encode(string text)
        {
            var builder = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '\'')
                {
                    builder.Append("''");
                }
                else if (c == '\\')
                {
                    builder.Append("\\\\");
                }
                else if (c < 32 || c > 126)
                {
                    builder.Append("\\X2\\").Append(((int)c).ToString("X4", CultureInfo.InvariantCulture)).Append("\\X0\\");
                }
                else
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }
    }
}
