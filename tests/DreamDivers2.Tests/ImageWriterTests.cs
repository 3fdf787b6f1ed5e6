/*
 * Writes two image rows with DBXWriter_GameImage into a temporary folder, then reads the file back
 * with DBXRow_GameImage. The second row can only be read right if reading the first consumed
 * exactly its bytes.
 */
using System.IO;
using Xunit;

/// <summary>
/// Shared by the tests of both games, whose image writer and reader share their file layout.
/// </summary>
public class ImageWriterTests
{
    [Fact]
    public void ImageRowsFromTheWriterAreReadBackWhole()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        DBXWriter_GameImage writer = new DBXWriter_GameImage(folder);
        writer.WriteLine("corail.png", "char", 1, 2, 3, 4, 64, 32);
        writer.WriteLine("mine.png", "char", 5, 6, 7, 8, 16, 16);
        writer.Save();

        using (BinaryReader reader = new BinaryReader(File.OpenRead(Path.Combine(folder, DBXRow_GameImage.FILENAME))))
        {
            // Skips the 32-bit value that comes before the rows; the test does not check it.
            reader.ReadInt32();
            DBXRow_GameImage first = new DBXRow_GameImage(reader, 0);
            DBXRow_GameImage second = new DBXRow_GameImage(reader, 0);
            // The last two WriteLine arguments, 64 and 32, come back as width and height.
            Assert.Equal(new[] { 64, 32 }, new[] { first.width, first.height });
            Assert.Equal("mine.png", second.imageName);
        }
    }
}
