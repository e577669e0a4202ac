// Part of the purchase-service stand-in (billing): the payment QR image of an order, a plain
// black/white PNG whose modules are the bits of a text (the order token). The bytes are written here
// (zlib via DeflateStream, CRC-32 and Adler-32), so no image library is needed.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace StandInServer
{
    public static class Png
    {
        private const int Scale = 6;
        private const int Quiet = 2;
        private static readonly uint[] CrcTable = BuildCrcTable();

        /// <summary>
        /// A square grid with one dark frame module around the bits of the text's UTF-8 bytes
        /// (dark = 1), a white margin, each module Scale pixels wide; 8-bit grey.
        /// </summary>
        public static byte[] FromText(string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            int bits = data.Length * 8;
            int side = (int)Math.Ceiling(Math.Sqrt(bits));
            int modules = side + 2 + 2 * Quiet;
            int size = modules * Scale;
            var raw = new byte[size * (size + 1)];
            for (int y = 0; y < size; y++)
            {
                int row = y * (size + 1);
                raw[row] = 0;
                for (int x = 0; x < size; x++)
                {
                    raw[row + 1 + x] = IsDark(data, side, x / Scale - Quiet, y / Scale - Quiet) ? (byte)0 : (byte)255;
                }
            }
            using (var png = new MemoryStream())
            {
                png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
                var header = new byte[13];
                WriteUInt(header, 0, (uint)size);
                WriteUInt(header, 4, (uint)size);
                header[8] = 8;
                header[9] = 0;
                WriteChunk(png, "IHDR", header);
                WriteChunk(png, "IDAT", Zlib(raw));
                WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        /// <summary>Module (mx, my) counted from the frame's top left corner.</summary>
        private static bool IsDark(byte[] data, int side, int mx, int my)
        {
            if (mx < 0 || my < 0 || mx > side + 1 || my > side + 1)
            {
                return false;
            }
            if (mx == 0 || my == 0 || mx == side + 1 || my == side + 1)
            {
                return true;
            }
            int bit = (my - 1) * side + (mx - 1);
            return bit < data.Length * 8 && (data[bit / 8] & (0x80 >> (bit % 8))) != 0;
        }

        private static byte[] Zlib(byte[] raw)
        {
            using (var output = new MemoryStream())
            {
                output.WriteByte(0x78);
                output.WriteByte(0x9C);
                using (var deflate = new DeflateStream(output, CompressionLevel.Optimal, true))
                {
                    deflate.Write(raw, 0, raw.Length);
                }
                uint a = 1, b = 0;
                foreach (byte value in raw)
                {
                    a = (a + value) % 65521;
                    b = (b + a) % 65521;
                }
                var adler = new byte[4];
                WriteUInt(adler, 0, (b << 16) | a);
                output.Write(adler, 0, 4);
                return output.ToArray();
            }
        }

        private static void WriteChunk(Stream png, string type, byte[] data)
        {
            var chunk = new byte[data.Length + 12];
            WriteUInt(chunk, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
            Buffer.BlockCopy(data, 0, chunk, 8, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < data.Length + 8; i++)
            {
                crc = CrcTable[(crc ^ chunk[i]) & 0xFF] ^ (crc >> 8);
            }
            WriteUInt(chunk, data.Length + 8, crc ^ 0xFFFFFFFF);
            png.Write(chunk, 0, chunk.Length);
        }

        private static void WriteUInt(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static uint[] BuildCrcTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            return table;
        }
    }
}
