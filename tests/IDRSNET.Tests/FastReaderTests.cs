/*
 * Drives the fast reader from end to end with images drawn as text rows and checks the exact order
 * of the callbacks it makes. Recorder serves the images one at a time and turns each line, word,
 * character and barcode callback into a string, so each test compares one flat list. ReadText
 * builds a fresh reader and OCR context for each call and may install an advanced decision before
 * reading. Reading stops when OnNextBlackAndWhiteImage returns false, which happens once the queue
 * is empty.
 */
using System.Collections.Generic;
using Xunit;

namespace IDRSNET.Tests
{
    public class FastReaderTests
    {
        // Hands over images drawn as rows ('#' = black) and writes down what the reader reports.
        private class Recorder : IFastReaderCallback
        {
            private readonly Queue<string[]> m_images;
            public readonly List<string> Events = new List<string>();

            public Recorder(params string[][] images) { m_images = new Queue<string[]>(images); }

            public bool OnNextBlackAndWhiteImage(ref uint uiWidth, ref uint uiHeight, ref uint uiResolution, out byte[] pbPixels)
            {
                pbPixels = null;
                if (m_images.Count == 0) return false;
                string[] rows = m_images.Dequeue();
                // Each row takes whole bytes at eight pixels per byte. A 10-pixel row needs (10 +
                // 7) / 8 = 2 bytes, and the last 6 bits stay unused.
                int stride = (rows[0].Length + 7) / 8;
                (uiWidth, uiHeight, uiResolution) = ((uint)rows[0].Length, (uint)rows.Length, 300);
                pbPixels = new byte[stride * rows.Length];
                for (int y = 0; y < rows.Length; y++)
                    for (int x = 0; x < rows[y].Length; x++)
                        if (rows[y][x] == '#') pbPixels[y * stride + x / 8] |= (byte)(0x80 >> (x % 8));
                return true;
            }

            private static string R(CIDRSRect r) => $"{r.Left},{r.Top},{r.Right},{r.Bottom}";
            public void OnStartLine(CIDRSRect r) => Events.Add("line " + R(r));
            public void OnEndLine() => Events.Add("/line");
            public void OnStartWord(CIDRSRect r) => Events.Add("word " + R(r));
            public void OnEndWord() => Events.Add("/word");
            public void OnReadTextElement(string v, uint s, CIDRSRect r, uint a) => Events.Add($"{v} {s} {R(r)}");
            public void OnReadAlternativeTextElement(string v, uint s) => Events.Add($"alt {v} {s}");
            public void OnReadBarcode(string v, uint s, uint t, CIDRSRect r) => Events.Add($"barcode {v} {s} {(IDRS_BARCODE_TYPE)t} {R(r)}");
        }

        private static List<string> ReadText(CAdvancedDecision decision, params string[][] images)
        {
            var recorder = new Recorder(images);
            using var reader = new CFastReader();
            using var context = new COcrContext(IDRS_LANGUAGE.ENGLISH);
            if (decision != null) reader.AdvancedDecision = decision;
            reader.Read(context, recorder);
            return recorder.Events;
        }

        // Job 19: each group of black pixels is a character ('A' + pixels - 1), in one line and word.
        [Fact]
        public void FastReader_ReadsTheTextOfTheCallersImage()
        {
            // Trace: the lone pixel becomes 'A' and scores 1 + 1 + 1 + 100 = 103. The 2x2 block
            // has 4 pixels, so it becomes 'D' with 4 + 2 + 2 + 100 = 108. The line and word
            // rectangle is the union of the two.
            var events = ReadText(null, new[] { "#.......", "....##..", "....##.." });

            // Status: the default score of pixels + width + height + percentage black.
            Assert.Equal(new[] { "line 0,0,6,3", "word 0,0,6,3", "A 103 0,0,1,1", "D 108 4,1,6,3", "/word", "/line" }, events);
        }

        // Rows padded to whole bytes; pixels that touch diagonally are one character.
        [Fact]
        public void FastReader_TwoImagesGiveTwoLines()
        {
            // The right-hand column sits in the second byte of each row, and 'B' scores 2 + 1 + 2
            // + 100 = 105. In the second image, three pixels fill half of a 3x2 box, so 'C' scores
            // 3 + 3 + 2 + 50 = 58.
            var events = ReadText(null, new[] { ".........#", ".........#" }, new[] { "##........", "..#......." });

            Assert.Equal(new[] { "line 9,0,10,2", "word 9,0,10,2", "B 105 9,0,10,2", "/word", "/line",
                                 "line 0,0,3,2", "word 0,0,3,2", "C 58 0,0,3,2", "/word", "/line" }, events);
        }

        [Fact]
        public void FastReader_EmptyImageGivesNothing()
        {
            Assert.Empty(ReadText(null, new[] { "........", "........" }));
            // An all-white image gives no events, and the read goes on to the next image. Its
            // single pixel at x = 1 gives 'A'.
            Assert.Equal(new[] { "line 1,0,2,1", "word 1,0,2,1", "A 103 1,0,2,1", "/word", "/line" },
                         ReadText(null, new[] { "...", "..." }, new[] { ".#." }));
        }

        [Fact]
        public void FastReader_ReadsBarcodesWithTheirRectangles()
        {
            var recorder = new Recorder(new[] { "#.##.###", "#.##.###" }, new[] { "........" }, new[] { "##", "##" });
            using var reader = new CFastReader();
            using var context = new CBarcodeContext();

            reader.Read(context, recorder);

            // The groups of 1, 4 and 6 pixels give B, D and F. The status is scored over the
            // barcode's whole rectangle: 12 black pixels of 16 is 75%, so 12 + 8 + 2 + 75 = 97.
            // The blank second image reports no barcode.
            Assert.Equal(new[] { "barcode BDF 97 IDRS_BARCODE_CODE_128 0,0,8,2", "barcode D 108 IDRS_BARCODE_QR_CODE 0,0,2,2" },
                         recorder.Events);
        }

        // The score's values: pixels, width (OCR score), height (lexicon score), percentage black.
        private class TallOnlyDecision : CAdvancedDecision
        {
            public override uint ComputeScore(uint uiOcrEngineTotalScore, byte ucOcrScore, byte ucLexiconScore, byte ucTypographicScore)
            {
                // Any element wider than it is tall scores zero, and every other element keeps the
                // default score.
                return ucOcrScore > ucLexiconScore ? 0 : base.ComputeScore(uiOcrEngineTotalScore, ucOcrScore, ucLexiconScore, ucTypographicScore);
            }
        }

        // Job 10's callback path: the reader asks the caller's override for each status.
        [Fact]
        public void FastReader_AdvancedDecisionGivesTheStatus()
        {
            using var decision = new TallOnlyDecision();

            var events = ReadText(decision, new[] { "##.#", "...#" });

            // Index 2 skips the line and word starts. The first group is 2 wide and 1 high, so it
            // scores 0. The second is 1 wide and 2 high, so it keeps 2 + 1 + 2 + 100 = 105.
            Assert.Equal(new[] { "B 0 0,0,2,1", "B 105 3,0,4,2" }, events.GetRange(2, 2));
        }
    }
}
