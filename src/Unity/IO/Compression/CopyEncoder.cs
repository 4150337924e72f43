/*
 * Writes one stored (uncompressed) deflate block: the three header bits, then LEN and its
 * complement NLEN, then raw input bytes copied to the output. The size is the smaller of the bytes
 * waiting in the input and the room left in the output. A null input gives an empty block with LEN
 * 0.
 */
namespace Unity.IO.Compression
{
    using System;

    internal class CopyEncoder
    {
        private const int PaddingSize = 5;
        private const int MaxUncompressedBlockSize = 65536;

        public CopyEncoder()
        {
        }

        public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal)
        {
            int byteCount = 0;
            if (input != null)
            {
                // PaddingSize bytes are held back for the header and LEN/NLEN. The block is capped
                // at 65531, which fits within a 65535 LEN.
                byteCount = Math.Min(input.Count, output.FreeBytes - PaddingSize - output.BitsInBuffer);
                if (byteCount > MaxUncompressedBlockSize - PaddingSize)
                {
                    byteCount = MaxUncompressedBlockSize - PaddingSize;
                }
            }

            if (isFinal)
            {
                // Value 1 sets BFINAL with BTYPE 00, which marks a stored block; value 0 marks a
                // stored block that is not the last.
                output.WriteBits(3, 1);
            }
            else
            {
                output.WriteBits(3, 0);
            }

            // In deflate, LEN starts on a byte boundary after the header bits, so pending bits are
            // flushed first.
            output.FlushBits();
            this.WriteLenNLen((ushort)byteCount, output);
            if (input != null && byteCount > 0)
            {
                output.WriteBytes(input.Buffer, input.StartIndex, byteCount);
                // Moves the input forward, so the next block starts after these bytes.
                input.ConsumeBytes(byteCount);
            }
        }

        private void WriteLenNLen(ushort len, OutputBuffer output)
        {
            output.WriteUInt16(len);
            // NLEN is the one's complement of LEN; for example, LEN 0x0005 gives 0xFFFA.
            output.WriteUInt16((ushort)~len);
        }
    }
}
