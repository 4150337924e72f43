/*
 * Encodes bytes with CopyEncoder into an OutputBuffer, then checks the result by inflating it with
 * the framework's DeflateStream. Each test points the buffer at a fixed array, calls GetBlock one
 * or more times on the same DeflateInput, and inflates only the BytesWritten prefix. The input's
 * StartIndex and Count show how much each call consumed.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Unity.IO.Compression;
using Xunit;

public class CompressionTests
{
    /// <summary>
    /// Reads the first length bytes as raw deflate data and returns everything they expand to.
    /// </summary>
    static byte[] Inflate(byte[] data, int length)
    {
        using (var inflater = new DeflateStream(new MemoryStream(data, 0, length), CompressionMode.Decompress))
        using (var result = new MemoryStream())
        {
            inflater.CopyTo(result);
            return result.ToArray();
        }
    }

    /// <summary>
    /// Covers the whole array from index 0.
    /// </summary>
    static DeflateInput Input(byte[] bytes) { return new DeflateInput { Buffer = bytes, StartIndex = 0, Count = bytes.Length }; }

    [Fact]
    public void A_final_block_inflates_back_to_its_text()
    {
        var output = new OutputBuffer();
        byte[] target = new byte[64];
        output.UpdateBuffer(target);
        new CopyEncoder().GetBlock(Input(Encoding.ASCII.GetBytes("hello world")), output, true);
        Assert.Equal("hello world", Encoding.ASCII.GetString(Inflate(target, output.BytesWritten)));
    }

    [Fact]
    public void A_block_then_an_empty_final_block_inflate_to_the_bytes()
    {
        var output = new OutputBuffer();
        byte[] target = new byte[64];
        output.UpdateBuffer(target);
        DeflateInput input = Input(new byte[] { 1, 2, 3, 250 });
        var encoder = new CopyEncoder();
        encoder.GetBlock(input, output, false);
        Assert.Equal(0, input.Count);
        // A null input with final set ends the stream with a block that carries no bytes.
        encoder.GetBlock(null, output, true);
        Assert.Equal(new byte[] { 1, 2, 3, 250 }, Inflate(target, output.BytesWritten));
    }

    [Fact]
    public void A_small_output_takes_what_fits_and_the_rest_follows_in_a_second_block()
    {
        byte[] data = Enumerable.Range(0, 40).Select(i => (byte)i).ToArray();
        DeflateInput input = Input(data);
        var encoder = new CopyEncoder();
        var first = new OutputBuffer();
        byte[] firstBytes = new byte[20];
        first.UpdateBuffer(firstBytes);
        encoder.GetBlock(input, first, false);
        // 20 bytes written for 15 consumed means five bytes of block overhead. So StartIndex moves
        // to 15 and 25 bytes remain.
        Assert.Equal(15, input.StartIndex);
        Assert.Equal(25, input.Count);
        Assert.Equal(20, first.BytesWritten);
        var second = new OutputBuffer();
        byte[] secondBytes = new byte[64];
        second.UpdateBuffer(secondBytes);
        encoder.GetBlock(input, second, true);
        Assert.Equal(0, input.Count);
        // The second buffer's written bytes are appended after the full 20 of the first, giving
        // one stream of two blocks.
        Assert.Equal(data, Inflate(firstBytes.Concat(secondBytes.Take(second.BytesWritten)).ToArray(), 20 + second.BytesWritten));
    }
}
