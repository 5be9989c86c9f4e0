// Replaces the Luban (Bright) runtime's ByteBuf; this project's own code, written from its callers
// (FightGame/Tables.cs, FightGame/VelsaRia/*.cs, BDFramework/Core/GameConfig.cs), not from Luban's source.
// Encoding (see shared tables.md 0.1): sizes and ints are little-endian int32, floats little-endian
// IEEE-754 single, strings a size then that many UTF-8 bytes, Vector3 three floats (x, y, z).
// ITypeId and EDeserializeError live in src/Bright/Serialization/ByteBuf.cs.
using System;
using System.Buffers.Binary;
using System.Text;

namespace Bright.Serialization
{
    /// <summary>A read cursor over a table file's bytes. A class, so every row reader advances the same cursor.</summary>
    public sealed class ByteBuf
    {
        private readonly byte[] _bytes;
        private int _readerIndex;

        public ByteBuf(byte[] bytes)
        {
            _bytes = bytes ?? throw new ArgumentNullException(nameof(bytes));
            _readerIndex = 0;
        }

        /// <summary>Bytes not read yet.</summary>
        public int Size => _bytes.Length - _readerIndex;

        private void Ensure(int count, string what)
        {
            if (count < 0 || count > Size)
                throw new SerializationException(
                    $"cannot read {what}: need {count} byte(s) at offset {_readerIndex}, {Size} left of {_bytes.Length}");
        }

        public int ReadInt()
        {
            Ensure(4, "int");
            int v = BinaryPrimitives.ReadInt32LittleEndian(new ReadOnlySpan<byte>(_bytes, _readerIndex, 4));
            _readerIndex += 4;
            return v;
        }

        public int ReadSize()
        {
            Ensure(4, "size");
            int v = BinaryPrimitives.ReadInt32LittleEndian(new ReadOnlySpan<byte>(_bytes, _readerIndex, 4));
            if (v < 0)
                throw new SerializationException($"negative size {v} at offset {_readerIndex}");
            _readerIndex += 4;
            return v;
        }

        public float ReadFloat()
        {
            Ensure(4, "float");
            float v = BinaryPrimitives.ReadSingleLittleEndian(new ReadOnlySpan<byte>(_bytes, _readerIndex, 4));
            _readerIndex += 4;
            return v;
        }

        public string ReadString()
        {
            int n = ReadSize();
            if (n == 0)
                return "";
            Ensure(n, "string");
            string s = Encoding.UTF8.GetString(_bytes, _readerIndex, n);
            _readerIndex += n;
            return s;
        }

        public UnityEngine.Vector3 ReadUnityVector3()
        {
            float x = ReadFloat();
            float y = ReadFloat();
            float z = ReadFloat();
            return new UnityEngine.Vector3(x, y, z);
        }
    }

    /// <summary>Thrown on malformed table data (reading past the end, bad sizes, table mode checks).</summary>
    public class SerializationException : Exception
    {
        public SerializationException(string message) : base(message) { }
    }
}
