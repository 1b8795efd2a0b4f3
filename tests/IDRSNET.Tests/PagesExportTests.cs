/*
 * Covers in-memory page sets, document output and export of page descriptions to streams and
 * files. Page builds a two-row black-and-white page. Widths saves a whole set with CDocumentOutput
 * and pulls each page's width out of the saved text, which shows which pages a set hands out and
 * in what order. Saving walks the set, so afterwards GetNextPage returns null while the page count
 * stays the same.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static IDRSNET.IDRS_SEEK_POSITION;

namespace IDRSNET.Tests
{
    public class PagesExportTests
    {
        /// <summary>
        /// The exact text a text export gives for Page's default 10x2 page at resolution 300 with 3
        /// black pixels.
        /// </summary>
        private const string Description = "export type: text\nwidth: 10\nheight: 2\nresolution: 300\nblack pixels: 3\n";

        // A black-and-white page, uiWidth pixels wide and 2 high, with its first 3 pixels black.
        private static CPage Page(CIDRS idrs, uint uiWidth = 10)
        {
            var image = new CImage(idrs);
            // 0xE0 sets the top three bits of the first byte, which are the first three pixels of
            // row 0. At width 10 each row takes 2 bytes, so the 4 bytes cover both rows.
            image.SetPixels(CImageProperties.ColorMode.ColorModeBlackAndWhite, uiWidth, 2, 300, new byte[] { 0xE0, 0, 0, 0 });
            return new CPage(idrs, image);
        }

        // The widths of the set's pages, as CDocumentOutput.Save writes them ("page 0: width 10, ...").
        private static string Widths(CIDRS idrs, IPageSet set)
        {
            using var output = new CDocumentOutput(idrs);
            using var parameters = new COutputParams();
            using var stream = new MemoryStream();
            output.Save(stream, parameters, set);
            // The regex takes the digits after each "width " in the order they were saved, so
            // pages of width 1, 2 and 3 give "1 2 3".
            return string.Join(" ", Regex.Matches(Text(stream), @"width (\d+)").Select(m => m.Groups[1].Value));
        }

        private static string Text(MemoryStream stream) => Encoding.UTF8.GetString(stream.ToArray());

        // Jobs 15, 16, 18: a page held in memory comes back as an output page; the page's description
        // is exported to a caller's stream and to a file.
        [Fact]
        public void PageInAMemoryPageSet_ComesBackAsAnOutputPage_AndIsExported()
        {
            using var idrs = new CIDRS();
            using var page = Page(idrs);
            using var set = new CMemoryPageSet(page);
            using var export = new CExport(IDRS_EXPORT_TYPE.IDRS_EXPORT_TYPE_TEXT);
            using var stream = new MemoryStream();
            string path = Path.GetTempFileName();

            Assert.Equal("10", Widths(idrs, set));
            Assert.Null(set.GetNextPage());
            export.Export(page, stream);
            export.Export(page, path);

            Assert.Equal(1u, set.GetPageCount());
            Assert.Equal(Description, Text(stream));
            Assert.Equal(Description, File.ReadAllText(path));
            File.Delete(path);
        }

        [Fact]
        public void Seek_FromBeginCurrentOrEnd_RefusesAPositionOutsideTheSet()
        {
            using var idrs = new CIDRS();
            using var page = Page(idrs);
            using var set = new CMemoryPageSet();
            set.Add(page);
            set.Add(page);

            // Seek returns the new position: begin + 1 is 1, current + 1 is 2, and end − 1 is 2 −
            // 1 = 1. Position 2, just past the last page, is accepted.
            Assert.Equal(1u, set.Seek(1, IDRS_SEEK_POSITION_BEGIN));
            Assert.Equal(2u, set.Seek(1, IDRS_SEEK_POSITION_CURRENT));
            Assert.Equal(1u, set.Seek(-1, IDRS_SEEK_POSITION_END));
            // End + 1 would be 3 and current − 2 would be −1, both outside 0 to 2. The last check
            // shows the failed seeks left the position at 1.
            Assert.Equal(IDRS_ERROR.ERR_PARAM, Assert.Throws<CIDRSException>(() => set.Seek(1, IDRS_SEEK_POSITION_END)).ErrorCode);
            Assert.Equal(IDRS_ERROR.ERR_PARAM, Assert.Throws<CIDRSException>(() => set.Seek(-2, IDRS_SEEK_POSITION_CURRENT)).ErrorCode);
            Assert.Equal(1u, set.Seek(0, IDRS_SEEK_POSITION_CURRENT));
        }

        [Fact]
        public void GetNextPage_HandsThePagesBackInTheOrderAdded()
        {
            using var idrs = new CIDRS();
            using var set = new CMemoryPageSet(Page(idrs, 1));
            set.Add(Page(idrs, 2));
            set.Add(Page(idrs, 3));

            Assert.Equal("1 2 3", Widths(idrs, set));
            Assert.Null(set.GetNextPage());
        }

        [Fact]
        public void Export_AppendsOnlyInAppendMode_ToAStreamAndToAFile()
        {
            const string content = "export type: xml\ncolour mode: greyscale\n";
            using var pageContent = new CPageContent();
            using var export = new CExport(IDRS_EXPORT_TYPE.IDRS_EXPORT_TYPE_XML);
            using var stream = new MemoryStream();
            string path = Path.GetTempFileName();
            var grey = CImageProperties.ColorMode.ColorModeGreyscale;
            stream.Write(Encoding.UTF8.GetBytes("old\n"));
            stream.Position = 0;

            export.Export(pageContent, grey, stream);
            // Without append mode, a second export to the same file replaces the first. The stream
            // ends with only the new content, even though it held "old\n".
            export.Export(pageContent, grey, path);
            export.Export(pageContent, grey, path);
            Assert.Equal(content, Text(stream));
            Assert.Equal(content, File.ReadAllText(path));

            // In append mode the export goes after the existing content, even though the stream
            // was rewound to 0.
            export.AppendMode = true;
            stream.Position = 0;
            export.Export(pageContent, grey, stream);
            export.Export(pageContent, grey, path);
            Assert.Equal(content + content, Text(stream));
            Assert.Equal(content + content, File.ReadAllText(path));
            File.Delete(path);
        }

        [Fact]
        public void FilesThatCantBeReadOrWritten_FailWithReadFileOrWriteFile()
        {
            using var idrs = new CIDRS();
            using var page = Page(idrs);
            using var image = new CImage(idrs);
            using var export = new CExport(IDRS_EXPORT_TYPE.IDRS_EXPORT_TYPE_TEXT);
            // The directory is named by a new GUID and does not exist, so the file can be neither
            // read nor created.
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "page.xml");
            string xml = Path.GetTempFileName();

            // An unreadable first or second argument gives ERR_READ_FILE either way; xml is an
            // empty temporary file.
            Assert.Equal(IDRS_ERROR.ERR_READ_FILE, Assert.Throws<CIDRSException>(() => new CDocumentOutputPage(missing, image)).ErrorCode);
            Assert.Equal(IDRS_ERROR.ERR_READ_FILE, Assert.Throws<CIDRSException>(() => new CDocumentOutputPage(xml, missing)).ErrorCode);
            Assert.Equal(IDRS_ERROR.ERR_WRITE_FILE, Assert.Throws<CIDRSException>(() => export.Export(page, missing)).ErrorCode);
            File.Delete(xml);
        }
    }
}
