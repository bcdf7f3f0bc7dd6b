// Stand-in for Belvovex.Common.Json.JsonReader of the maker's shared library (not shipped): reads
// JSON tokens in order from a TextReader; each Read call expects its token next and throws
// FormatException when another one stands there.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Belvovex.Common.Json
{
    public class JsonReader
    {
        private readonly TextReader _reader;

        public JsonReader(TextReader reader)
        {
            _reader = reader ?? throw new ArgumentNullException(nameof(reader));
        }

        /// <summary>The kind of the next token; the reader does not move.</summary>
        public JsonNodeType NodeType
        {
            get
            {
                switch (PeekToken())
                {
                    case -1: return JsonNodeType.None;
                    case '{': return JsonNodeType.StartObject;
                    case '}': return JsonNodeType.EndObject;
                    case '[': return JsonNodeType.StartArray;
                    case ']': return JsonNodeType.EndArray;
                    case ',': return JsonNodeType.Separator;
                    case '"': return JsonNodeType.String;
                    default: return JsonNodeType.Value;
                }
            }
        }

        /// <summary>Reads the name of the next property, after the comma that separates it from the one before.</summary>
        public void ReadPropertyName(string name)
        {
            if (PeekToken() == ',')
                _reader.Read();
            var read = ReadString();
            if (read != name)
                throw new FormatException($"JSON property \"{name}\" expected, \"{read}\" found.");
            Expect(':');
        }

        public void ReadStartArray()
        {
            Expect('[');
        }

        public void ReadEndArray()
        {
            Expect(']');
        }

        /// <summary>Reads the comma before an array item; the first item has none.</summary>
        public void ReadArrayItemSeparator()
        {
            if (PeekToken() == ',')
                _reader.Read();
        }

        /// <summary>Reads a string value and gives its text without the quotes.</summary>
        public string ReadStringValueDropEnclosingQuotes()
        {
            if (PeekToken() == 'n')
            {
                foreach (var c in "null")
                    Expect(c);
                return null;
            }
            return ReadString();
        }

        private int PeekToken()
        {
            while (_reader.Peek() >= 0 && char.IsWhiteSpace((char)_reader.Peek()))
                _reader.Read();
            return _reader.Peek();
        }

        private void Expect(char token)
        {
            var found = PeekToken();
            if (found != token)
                throw new FormatException($"JSON '{token}' expected, {(found < 0 ? "end of text" : "'" + (char)found + "'")} found.");
            _reader.Read();
        }

        private string ReadString()
        {
            Expect('"');
            var text = new StringBuilder();
            while (true)
            {
                var c = _reader.Read();
                if (c < 0)
                    throw new FormatException("JSON string not closed.");
                if (c == '"')
                    return text.ToString();
                if (c != '\\')
                {
                    text.Append((char)c);
                    continue;
                }
                c = _reader.Read();
                switch (c)
                {
                    case 'n': text.Append('\n'); break;
                    case 'r': text.Append('\r'); break;
                    case 't': text.Append('\t'); break;
                    case 'b': text.Append('\b'); break;
                    case 'f': text.Append('\f'); break;
                    case 'u':
                        var hex = new char[4];
                        if (_reader.Read(hex, 0, 4) != 4)
                            throw new FormatException("JSON string not closed.");
                        text.Append((char)int.Parse(new string(hex), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                        break;
                    case -1: throw new FormatException("JSON string not closed.");
                    default: text.Append((char)c); break;
                }
            }
        }
    }
}
