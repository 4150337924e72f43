namespace Unity.IO.Compression
{
    using System;

    /// <summary>
    /// Writes bits and bytes into a caller's byte array. Bits go in deflate order, least significant
    /// bit first, and a whole byte is written as soon as eight are pending.
    /// </summary>
    internal class OutputBuffer
    {
        private byte[] byteBuffer;
        private int pos;
        private uint bitBuf;
        private int bitCount;

        /// <summary>
        /// Hands in the array to write into; writing starts at its first byte.
        /// </summary>
        public void UpdateBuffer(byte[] output)
        {
            this.byteBuffer = output;
            this.pos = 0;
            this.bitBuf = 0;
            this.bitCount = 0;
        }

        public int BytesWritten
        {
            get { return this.pos; }
        }

        public int FreeBytes
        {
            get { return this.byteBuffer.Length - this.pos; }
        }

        /// <summary>
        /// The bytes that the pending bits take once flushed.
        /// </summary>
        public int BitsInBuffer
        {
            get { return (this.bitCount + 7) / 8; }
        }

        /// <summary>
        /// Appends the n low bits of bits, least significant first.
        /// </summary>
        public void WriteBits(int n, uint bits)
        {
            this.bitBuf |= bits << this.bitCount;
            this.bitCount += n;
            while (this.bitCount >= 8)
            {
                this.byteBuffer[this.pos++] = (byte)this.bitBuf;
                this.bitBuf >>= 8;
                this.bitCount -= 8;
            }
        }

        /// <summary>
        /// Writes the pending bits out, padded with zeros to a whole byte.
        /// </summary>
        public void FlushBits()
        {
            if (this.bitCount > 0)
            {
                this.byteBuffer[this.pos++] = (byte)this.bitBuf;
            }

            this.bitBuf = 0;
            this.bitCount = 0;
        }

        /// <summary>
        /// Writes the value little endian, low byte first, as deflate's LEN and NLEN are stored.
        /// </summary>
        public void WriteUInt16(ushort value)
        {
            this.byteBuffer[this.pos++] = (byte)value;
            this.byteBuffer[this.pos++] = (byte)(value >> 8);
        }

        public void WriteBytes(byte[] bytes, int offset, int count)
        {
            Array.Copy(bytes, offset, this.byteBuffer, this.pos, count);
            this.pos += count;
        }
    }
}
