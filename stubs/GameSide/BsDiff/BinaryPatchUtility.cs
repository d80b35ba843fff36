// Stand-in for the BsDiff library's BinaryPatchUtility: applies a BSDIFF40 patch (bzip2 blocks) to a file.
using System;
using System.IO;
using ICSharpCode.SharpZipLib.BZip2;

namespace BsDiff
{
    public static class BinaryPatchUtility
    {
        const int HeaderSize = 32;

        /// <summary>
        /// Writes to output the file that the patch makes of input.
        /// </summary>
        public static void Apply(Stream input, Func<Stream> openPatchStream, Stream output)
        {
            byte[] patch;
            // Opens the patch once and reads it whole, whereas BsDiff's own Apply opens it again
            // for each of its three blocks.
            using (var patchStream = openPatchStream())
            using (var copy = new MemoryStream())
            {
                patchStream.CopyTo(copy);
                patch = copy.ToArray();
            }
            // A bad signature throws InvalidDataException here, where BsDiff throws
            // InvalidOperationException. BsDiff also rejects negative lengths, which this stub
            // does not check.
            if (patch.Length < HeaderSize || System.Text.Encoding.ASCII.GetString(patch, 0, 8) != "BSDIFF40")
            {
                throw new InvalidDataException("Not a BSDIFF40 patch.");
            }
            long ctrlLength = ReadInt64(patch, 8);
            long diffLength = ReadInt64(patch, 16);
            long newSize = ReadInt64(patch, 24);

            byte[] old;
            using (var copy = new MemoryStream())
            {
                input.CopyTo(copy);
                old = copy.ToArray();
            }

            using (var ctrl = Block(patch, HeaderSize, ctrlLength))
            using (var diff = Block(patch, HeaderSize + ctrlLength, diffLength))
            using (var extra = Block(patch, HeaderSize + ctrlLength + diffLength, patch.Length - HeaderSize - ctrlLength - diffLength))
            {
                long newPos = 0, oldPos = 0;
                while (newPos < newSize)
                {
                    // BsDiff rejects a step that would run past newSize; this stub does not check
                    // it.
                    long add = ReadNumber(ctrl), copyLength = ReadNumber(ctrl), seek = ReadNumber(ctrl);
                    var bytes = ReadExactly(diff, add);
                    for (long i = 0; i < add; i++)
                    {
                        if (oldPos + i >= 0 && oldPos + i < old.Length)
                        {
                            bytes[i] += old[oldPos + i];
                        }
                    }
                    output.Write(bytes, 0, bytes.Length);
                    newPos += add;
                    oldPos += add;
                    bytes = ReadExactly(extra, copyLength);
                    output.Write(bytes, 0, bytes.Length);
                    newPos += copyLength;
                    oldPos += seek;
                }
            }
        }

        static Stream Block(byte[] patch, long offset, long length)
        {
            return new BZip2InputStream(new MemoryStream(patch, (int)offset, (int)length));
        }

        static long ReadNumber(Stream stream)
        {
            return ReadInt64(ReadExactly(stream, 8), 0);
        }

        // Sign and magnitude, least significant byte first.
        static long ReadInt64(byte[] buffer, int offset)
        {
            long value = buffer[offset + 7] & 0x7F;
            for (int i = 6; i >= 0; i--)
            {
                value = value * 256 + buffer[offset + i];
            }
            return (buffer[offset + 7] & 0x80) != 0 ? -value : value;
        }

        static byte[] ReadExactly(Stream stream, long count)
        {
            var bytes = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(bytes, read, (int)(count - read));
                if (n <= 0)
                {
                    throw new InvalidDataException("Patch ends early.");
                }
                read += n;
            }
            return bytes;
        }
    }
}
