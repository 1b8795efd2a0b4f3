/*
 * Tests saving pages through a document output to a file, to a stream, and to streams made by a
 * caller's factory, with each page written as one text line. Pages come as an array, as a memory
 * page set, or as a caller's queue that PopFront empties. A progress callback records page indexes
 * and can request an abort, and split parameters start a new stream for each document. Helpers
 * build small black-and-white pages and the line expected for each one.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace IDRSNET.Tests
{
    public class DocumentOutputTests
    {
        // A black-and-white page, uiWidth (up to 8) pixels wide and 2 high, with its first pixel black.
        private static CPage Page(CIDRS idrs, uint uiWidth)
        {
            var image = new CImage(idrs);
            // Byte 0x80 has only its top bit set, which marks the first pixel of row 0; the zero
            // byte is row 1. One byte per row is why widths stay at 8 or less and why each line
            // reports 1 black pixel.
            image.SetPixels(CImageProperties.ColorMode.ColorModeBlackAndWhite, uiWidth, 2, 300, new byte[] { 0x80, 0 });
            return new CPage(idrs, image);
        }

        // The line that Save writes for that page at index i.
        private static string Line(int i, uint uiWidth) => $"page {i}: width {uiWidth}, height 2, resolution 300, black pixels 1\n";

        private static string Text(MemoryStream stream) => Encoding.UTF8.GetString(stream.ToArray());

        private class PageQueue : Queue<CDocumentOutputPage>, IPageQueue
        {
            public PageQueue(params CDocumentOutputPage[] pages) : base(pages) { }
            /// <summary>
            /// PopFront returns null once the queue is empty. Save stops reading the queue there,
            /// which leaves the queue empty, as checked below.
            /// </summary>
            public CDocumentOutputPage PopFront() => Count > 0 ? Dequeue() : null;
        }

        private static PageQueue Queue(params CPage[] pages) => new PageQueue(pages.Select(p => new CDocumentOutputPage(p)).ToArray());

        private class Progress : IOutputProgress
        {
            public readonly List<uint> Indices = new List<uint>();
            public uint AbortAt = uint.MaxValue;
            public void BeginPageProcess(uint uiPageIndex) => Indices.Add(uiPageIndex);
            /// <summary>
            /// An abort is requested when the last page index begun equals AbortAt. The default of
            /// uint.MaxValue is not reached by these small documents.
            /// </summary>
            public bool GetAbortFlag() => Indices[^1] == AbortAt;
        }

        private class Streams : List<MemoryStream>, IStreamFactory
        {
            public Stream CreateNewStream()
            {
                Add(new MemoryStream());
                // Each new stream is kept in the list, so the test can read every document that
                // was written.
                return this[^1];
            }
        }

        // Job 17: pages are saved, a line a page, to a file and through a caller's stream.
        [Fact]
        public void Save_WritesEachPage_ToAFileAndToAStream()
        {
            using var idrs = new CIDRS();
            using var output = new CDocumentOutput(idrs);
            using var parameters = new COutputParams();
            using var stream = new MemoryStream();
            string path = Path.GetTempFileName();
            CPage[] pages = { Page(idrs, 3), Page(idrs, 5) };

            output.Save(path, parameters, pages);
            // The same pages go to both targets, so the file and the stream must hold the same two
            // lines.
            output.Save(stream, parameters, pages);

            Assert.Equal(Line(0, 3) + Line(1, 5), File.ReadAllText(path));
            Assert.Equal(Line(0, 3) + Line(1, 5), Text(stream));
            Assert.Equal(IDRS_ERROR.IDRS_SUCCESS, output.LastWarning);
            File.Delete(path);
        }

        [Fact]
        public void Save_ReadsAPageSetFromItsBeginning_AndAQueueUntilEmpty()
        {
            using var idrs = new CIDRS();
            using var output = new CDocumentOutput(idrs);
            using var parameters = new COutputParams();
            using var set = new CMemoryPageSet(Page(idrs, 3));
            using var stream = new MemoryStream();
            string path = Path.GetTempFileName();
            set.Add(Page(idrs, 5));
            // The set is left at its end, yet Save writes both pages, so a page set is read from
            // its beginning.
            set.Seek(0, IDRS_SEEK_POSITION.IDRS_SEEK_POSITION_END);
            // The stand-in reads no image file: that page is written with sizes 0, and a warning.
            var queue = new PageQueue(new CDocumentOutputPage(Page(idrs, 7)), new CDocumentOutputPage(path, path));

            output.Save(stream, parameters, set);
            Assert.Equal(Line(0, 3) + Line(1, 5), Text(stream));
            // The queue's second page is given by a path, and no image is read from it. That page
            // is written with zero sizes, and LastWarning becomes ERR_READ_FILE.
            output.Save(path, parameters, queue);

            Assert.Equal(Line(0, 7) + "page 1: width 0, height 0, resolution 0, black pixels 0\n", File.ReadAllText(path));
            Assert.Empty(queue);
            Assert.Equal(IDRS_ERROR.ERR_READ_FILE, output.LastWarning);
            File.Delete(path);
        }

        [Fact]
        public void Abort_AfterTheFirstPage_LeavesThatPageWritten()
        {
            using var idrs = new CIDRS();
            using var output = new CDocumentOutput(idrs);
            using var parameters = new COutputParams();
            using var stream = new MemoryStream();
            // With AbortAt at 1, an abort is requested right after page 1 begins, so only page 0's
            // line is written.
            output.OutputProgressCallback = new Progress { AbortAt = 1 };

            output.Save(stream, parameters, new[] { Page(idrs, 3), Page(idrs, 5), Page(idrs, 6) });

            Assert.Equal(Line(0, 3), Text(stream));
        }

        [Fact]
        public void Progress_IsToldEachPageIndexInOrder_UntilReset()
        {
            using var idrs = new CIDRS();
            using var output = new CDocumentOutput(idrs);
            using var parameters = new COutputParams();
            using var stream = new MemoryStream();
            var progress = new Progress();
            CPage[] pages = { Page(idrs, 3), Page(idrs, 5), Page(idrs, 6) };
            output.OutputProgressCallback = progress;

            output.Save(stream, parameters, Queue(pages));
            // After the reset, the second Save reports nothing to the callback, so only indexes 0,
            // 1 and 2 from the first Save are recorded.
            output.ResetOutputProgressCallback();
            output.Save(stream, parameters, pages);

            Assert.Equal(new uint[] { 0, 1, 2 }, progress.Indices);
        }

        [Fact]
        public void Split_BySizeOrByTheCustomFunction_StartsANewStreamForEachDocument()
        {
            using var idrs = new CIDRS();
            using var output = new CDocumentOutput(idrs);
            using var parameters = new COutputParams();
            using var set = new CMemoryPageSet();
            CPage[] pages = { Page(idrs, 3), Page(idrs, 5), Page(idrs, 6) };
            foreach (CPage page in pages) { set.Add(page); }
            // ulLine is one page's line length. All three lines are the same length because each
            // width is a single digit.
            ulong ulLine = (ulong)Line(0, 3).Length;
            var asked = new List<(ulong, ulong, uint)>();
            // The limit is two lines. Pages 0 and 1 fill the first stream, and page 2 starts a
            // second stream.
            using var bySize = new CDocumentSplitParameters { DocumentSplitBySize = 2 * ulLine };
            // The function is called once per page with the document size so far, the page's size
            // and the page index. Returning true at page 1 makes page 1 begin a new document.
            using var custom = new CDocumentSplitParameters
            {
                DocumentSplitCustom = (ulDocumentSize, ulPageSize, uiPage) => { asked.Add((ulDocumentSize, ulPageSize, uiPage)); return uiPage == 1; }
            };
            Streams sized = new Streams(), split = new Streams();

            output.Save(sized, parameters, bySize, set);
            output.Save(split, parameters, custom, Queue(pages));

            Assert.Equal(new[] { Line(0, 3) + Line(1, 5), Line(2, 6) }, sized.Select(Text));
            Assert.Equal(new[] { Line(0, 3), Line(1, 5) + Line(2, 6) }, split.Select(Text));
            // The document size is back to ulLine at page 2 because page 1 began the second
            // document.
            Assert.Equal(new[] { (0ul, ulLine, 0u), (ulLine, ulLine, 1u), (ulLine, ulLine, 2u) }, asked);
        }
    }
}
