namespace Unity.IO.Compression
{
    /// <summary>
    /// The bytes still to be written: Count bytes of Buffer, starting at StartIndex.
    /// </summary>
    internal class DeflateInput
    {
        public byte[] Buffer { get; set; }

        public int StartIndex { get; set; }

        public int Count { get; set; }

        /// <summary>
        /// Marks n bytes as written: the window starts n bytes later and holds n bytes fewer.
        /// </summary>
        public void ConsumeBytes(int n)
        {
            this.StartIndex += n;
            this.Count -= n;
        }
    }
}
