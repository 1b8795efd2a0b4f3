/*
 * Checks binarization, despeckling and blank-page detection on small images built from text rows.
 * Image packs the rows as 1-bit, 8-bit grey or 3-byte colour pixels. The two callback classes
 * record what the engine asks and give a fixed answer. Results are checked through IsBlank rather
 * than by reading pixels back. A page built on an image shares its pixels: despeckling the page
 * changes the image, and despeckling the image changes the page.
 */
using System.Collections.Generic;
using Xunit;
using static IDRSNET.CImageProperties.ColorMode;

namespace IDRSNET.Tests
{
    public class ImageOperationTests
    {
        private class BinarizeCallback : IAdvancedBinarizeCallback
        {
            public readonly List<(byte, byte, byte)> Asked = new List<(byte, byte, byte)>();
            public bool RemovePixel(byte ucRed, byte ucGreen, byte ucBlue) { Asked.Add((ucRed, ucGreen, ucBlue)); return true; }
        }

        private class DespeckleCallback : IAdvancedDespeckleCallback
        {
            public readonly List<(uint, uint, uint)> Blobs = new List<(uint, uint, uint)>();
            public bool Remove;
            public bool RemoveBlobTest(uint uiHeight, uint uiWidth, uint uiCount) { Blobs.Add((uiHeight, uiWidth, uiCount)); return Remove; }
        }

        // An image from rows: '#' black, '.' white, '+' grey 100 (colour: red, brightness 85).
        private static CImage Image(CIDRS idrs, CImageProperties.ColorMode mode, params string[] rows)
        {
            // Bytes per row: whole bytes for 1-bit pixels, one per grey pixel and three per colour
            // pixel, so 10 colour pixels take 30 bytes.
            int w = rows[0].Length, rowBytes = mode == ColorModeBlackAndWhite ? (w + 7) / 8 : mode == ColorModeGreyscale ? w : 3 * w;
            byte[] pixels = new byte[rowBytes * rows.Length];
            for (int y = 0; y < rows.Length; y++)
                for (int x = 0; x < w; x++)
                {
                    char c = rows[y][x];
                    // In colour, '.' is 255,255,255 and '#' is 0,0,0, while '+' sets only the
                    // first byte, giving 255,0,0.
                    if (mode == ColorModeBlackAndWhite) { if (c == '#') pixels[y * rowBytes + x / 8] |= (byte)(0x80 >> (x % 8)); }
                    else if (mode == ColorModeGreyscale) pixels[y * rowBytes + x] = (byte)(c == '#' ? 0 : c == '+' ? 100 : 255);
                    else for (int i = 0; i < 3; i++) pixels[y * rowBytes + 3 * x + i] = (byte)(c == '.' || (c == '+' && i == 0) ? 255 : 0);
                }
            var image = new CImage(idrs);
            image.SetPixels(mode, (uint)w, (uint)rows.Length, 300, pixels);
            return image;
        }

        // Jobs 12-14: binarize a colour scan, despeckle its page, and tell when it is blank.
        [Fact]
        public void BinarizeDespeckleAndDetectBlank_OnAColourScan()
        {
            using var idrs = new CIDRS();
            using var scan = Image(idrs, ColorModeColor, "+.........", "..........", "...###....", "...###....");
            using var bw = new CImage(idrs);
            using var binarize = new CAdvancedBinarize(idrs);
            binarize.SetParameters(128, 2, 3, 4);
            binarize.ThresholdBinarization(bw, scan);
            using var page = new CPage(idrs, bw);
            using var despeckle = new CAdvancedDespeckle(idrs);
            using var blank = new CBlankPageDetection(idrs);

            // The lone red pixel binarized black because its brightness of 85 is below 128, and
            // size 2 removes it. The callback pass then sees only the block that is 2 high, 3 wide
            // and 6 pixels. Because the page shares bw, the page shows the same state.
            despeckle.Despeckle(page, 2);
            var remaining = new DespeckleCallback();
            despeckle.Despeckle(bw, remaining);
            Assert.Equal(new[] { (2u, 3u, 6u) }, remaining.Blobs);
            Assert.False(blank.IsBlank(page));
            // The 6-pixel block goes at size 3, so the size limit is not compared with a pixel
            // count.
            despeckle.Despeckle(bw, 3);
            Assert.True(blank.IsBlank(page));

            byte[] t = new byte[1], s = new byte[1], c = new byte[1], b = new byte[1];
            // Each value comes back in the first element of its one-byte array, in the order the
            // values were set.
            binarize.GetParameters(ref t, ref s, ref c, ref b);
            Assert.Equal(new byte[] { 128, 2, 3, 4 }, new[] { t[0], s[0], c[0], b[0] });
        }

        [Fact]
        public void Binarize_BlackBelowTheThresholdOrTheMeanBrightness()
        {
            using var idrs = new CIDRS();
            using var grey = Image(idrs, ColorModeGreyscale, "+.", "..");
            using var flat = Image(idrs, ColorModeGreyscale, "++", "++");
            using var bw = new CImage(idrs);
            using var binarize = new CAdvancedBinarize(idrs);
            using var blank = new CBlankPageDetection(idrs);

            binarize.Threshold = 100;
            // 100 is not below 100, so nothing turns black. At 101, the grey pixel does.
            binarize.ThresholdBinarization(bw, grey);
            Assert.True(blank.IsBlank(bw));
            binarize.Threshold = 101;
            binarize.ThresholdBinarization(bw, grey);
            Assert.False(blank.IsBlank(bw));

            // Adaptive binarization compares each pixel with the mean brightness. The flat image's
            // mean is 100, so no pixel is below it. In grey the mean is (100 + 3 × 255) / 4 ≈ 216,
            // so the pixel of 100 turns black.
            binarize.AdaptiveBinarization(bw, flat);
            Assert.True(blank.IsBlank(bw));
            binarize.AdaptiveBinarization(bw, grey);
            Assert.False(blank.IsBlank(bw));
        }

        [Fact]
        public void Binarize_CallbackRemovingEveryColour_IsAskedOncePerColourAndLeavesABlankImage()
        {
            using var idrs = new CIDRS();
            using var scan = Image(idrs, ColorModeColor, "#+#.", "+#..");
            using var bw = new CImage(idrs);
            using var blank = new CBlankPageDetection(idrs);
            var callback = new BinarizeCallback();

            CAdvancedBinarize.ThresholdBinarization(idrs, bw, scan, callback, 200, 0, 0, 0);

            // Each colour is asked once, in the order it first appears in a row-by-row scan: black
            // at (0,0), red at (1,0), white at (3,0). Answering true for all of them leaves no
            // black.
            Assert.Equal(new[] { ((byte)0, (byte)0, (byte)0), ((byte)255, (byte)0, (byte)0), ((byte)255, (byte)255, (byte)255) }, callback.Asked);
            Assert.True(blank.IsBlank(bw));
        }

        [Fact]
        public void Despeckle_RemovesOnlyBlobsWithinTheMaximumSize_CountingDiagonalNeighbours()
        {
            using var idrs = new CIDRS();
            using var despeckle = new CAdvancedDespeckle(idrs);
            using var blank = new CBlankPageDetection(idrs);
            using var diagonal = Image(idrs, ColorModeBlackAndWhite, ".......#..", "........#.", ".........#");

            // The three diagonal pixels form one 3x3 blob. Size 2 keeps it and size 3 removes it.
            despeckle.Despeckle(diagonal, 2);
            Assert.False(blank.IsBlank(diagonal));
            despeckle.Despeckle(diagonal, 3);
            Assert.True(blank.IsBlank(diagonal));
        }

        [Fact]
        public void Despeckle_CallbackSeesEachBlobAndDecides()
        {
            using var idrs = new CIDRS();
            using var despeckle = new CAdvancedDespeckle(idrs);
            using var blank = new CBlankPageDetection(idrs);
            using var image = Image(idrs, ColorModeBlackAndWhite, "#.........", "....##....", ".....##..#");
            using var page = new CPage(idrs, image);
            var keep = new DespeckleCallback();
            var remove = new DespeckleCallback { Remove = true };

            despeckle.Despeckle(page, keep);
            // Blobs arrive in row-major order of their first pixel, as (height, width, count).
            // Because pixels that touch diagonally join, the middle shape is one 2x3 blob of 4
            // pixels.
            Assert.Equal(new[] { (1u, 1u, 1u), (2u, 3u, 4u), (1u, 1u, 1u) }, keep.Blobs);
            Assert.False(blank.IsBlank(page));
            despeckle.Despeckle(page, remove);
            Assert.Equal(keep.Blobs, remove.Blobs);
            Assert.True(blank.IsBlank(page));
        }

        [Theory]
        [InlineData(127, false)]
        [InlineData(128, true)]
        public void BlankPage_InkIsBelowHalfBrightness(byte ucInk, bool bBlank)
        {
            using var idrs = new CIDRS();
            using var image = new CImage(idrs);
            image.SetPixels(ColorModeGreyscale, 2, 1, 300, new byte[] { 255, ucInk });
            using var page = new CPage(idrs, image);
            using var blank = new CBlankPageDetection(idrs);

            // 127 counts as ink, while 128 leaves the page blank.
            Assert.Equal(bBlank, blank.IsBlank(page));
        }
    }
}
