// Stand-in for Belvovex.Common.Json.JsonWriter of the maker's shared library (not shipped): writes
// JSON tokens in order to a TextWriter, putting the commas between properties and array items.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Belvovex.Common.Json
{
    public class JsonWriter
    {
        private readonly TextWriter _writer;

        // One entry per open array or object (the outermost level too): whether it holds a value yet.
        private readonly Stack<bool> _hasValue = new Stack<bool>(new[] { false });

        private bool _afterPropertyName;

        public JsonWriter(TextWriter writer)
        {
            _writer = writer ?? throw new ArgumentNullException(nameof(writer));
        }

        public void WritePropertyName(string name)
        {
            BeginValue();
            WriteString(name);
            _writer.Write(':');
            _afterPropertyName = true;
        }

        public void WriteStartArray()
        {
            BeginValue();
            _writer.Write('[');
            _hasValue.Push(false);
        }

        public void WriteEndArray()
        {
            _hasValue.Pop();
            _writer.Write(']');
        }

        public void WriteArrayItem(string value)
        {
            BeginValue();
            WriteString(value);
        }

        private void BeginValue()
        {
            if (_afterPropertyName)
            {
                _afterPropertyName = false;
                return;
            }
            if (_hasValue.Pop())
                _writer.Write(',');
            _hasValue.Push(true);
        }

        private void WriteString(string value)
        {
            if (value == null)
            {
                _writer.Write("null");
                return;
            }
            var text = new StringBuilder("\"");
            foreach (var c in value)
            {
                switch (c)
                {
                    case '"': text.Append("\\\""); break;
                    case '\\': text.Append("\\\\"); break;
                    case '\n': text.Append("\\n"); break;
                    case '\r': text.Append("\\r"); break;
                    case '\t': text.Append("\\t"); break;
                    default:
                        if (c < ' ')
                            text.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            text.Append(c);
                        break;
                }
            }
            _writer.Write(text.Append('"').ToString());
        }
    }
}
