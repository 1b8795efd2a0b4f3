/*
 * Tests three public types. The attachments list is tested for adding, removing by index, and the
 * copies that GetAt returns. The document split parameters are tested for which split types a size
 * limit or a custom function turns on, and how one is turned off. A caller's override is tested
 * for how it builds on the default decision score. Each object is disposed by its using
 * declaration.
 */
using Xunit;

namespace IDRSNET.Tests
{
    public class AttachmentsSplitDecisionTests
    {
        // Job 8: attachments are listed, and GetAt tells which one it gave back.
        [Fact]
        public void AttachmentsList_HoldsTheAddedAttachments()
        {
            using var list = new CAttachmentsList();
            foreach (string strPath in new[] { "a.pdf", "b.xml", "c.png" })
            {
                // Each attachment is disposed right after Add, yet the reads below still find
                // every path, so the list keeps its own copy.
                using var attachment = new CAttachment(strPath);
                list.Add(attachment);
            }

            // Removing index 0 drops a.pdf, which moves b.xml to index 0 and c.png to index 1.
            list.RemoveAt(0);

            using (CAttachment second = list.GetAt(1)) { Assert.Equal("c.png", second.FilePath); }
            Assert.Equal(2u, list.Count);
            Assert.Equal("b.xml", list.GetAt(0).FilePath);
        }

        [Fact]
        public void AttachmentsList_GetAtGivesACopyThatOutlivesTheEntry()
        {
            using var list = new CAttachmentsList();
            using (var attachment = new CAttachment("report.pdf")) { list.Add(attachment); }
            using CAttachment copy = list.GetAt(0);

            // The copy is read after RemoveAll, so GetAt must return an object that does not share
            // the list's entry.
            list.RemoveAll();

            Assert.Equal("report.pdf", copy.FilePath);
            Assert.Equal(0u, list.Count);
            // Any index past the end, here 0 on an empty list, is refused with ERR_PARAM.
            var ex = Assert.Throws<CIDRSException>(() => list.GetAt(0));
            Assert.Equal(IDRS_ERROR.ERR_PARAM, ex.ErrorCode);
        }

        // Job 9: a size limit and a custom split function turn their split types on.
        [Fact]
        public void DocumentSplitParameters_EnableTheSplitsThatAreSet()
        {
            using var parameters = new CDocumentSplitParameters();
            // A fresh object has only the None type enabled. Setting any split type turns None
            // off, as the last assertion checks.
            Assert.True(parameters.IsDocumentSplitTypeEnabled(CDocumentSplitParameters.DocumentSplitType.DocumentSplitTypeNone));

            parameters.DocumentSplitBySize = 1 << 20;
            // Only the fact that a custom function is set matters here, not what it returns.
            parameters.DocumentSplitCustom = (arg1, arg2, arg3) => arg1 > arg2;

            Assert.True(parameters.IsDocumentSplitTypeEnabled(CDocumentSplitParameters.DocumentSplitType.DocumentSplitTypeSize));
            Assert.True(parameters.IsDocumentSplitTypeEnabled(CDocumentSplitParameters.DocumentSplitType.DocumentSplitTypeCustom));
            Assert.False(parameters.IsDocumentSplitTypeEnabled(CDocumentSplitParameters.DocumentSplitType.DocumentSplitTypeNone));
        }

        [Fact]
        public void DocumentSplitParameters_DisabledTypeIsOff()
        {
            using var parameters = new CDocumentSplitParameters();
            parameters.DocumentSplitBySize = 4096;
            parameters.DocumentSplitCustom = (arg1, arg2, arg3) => true;

            // Disabling one split type leaves the other types that are set still enabled.
            parameters.DisableDocumentSplitType(CDocumentSplitParameters.DocumentSplitType.DocumentSplitTypeSize);

            Assert.False(parameters.IsDocumentSplitTypeEnabled(CDocumentSplitParameters.DocumentSplitType.DocumentSplitTypeSize));
            Assert.True(parameters.IsDocumentSplitTypeEnabled(CDocumentSplitParameters.DocumentSplitType.DocumentSplitTypeCustom));
        }

        private class LexiconFirstDecision : CAdvancedDecision
        {
            public override uint ComputeScore(uint uiOcrEngineTotalScore, byte ucOcrScore, byte ucLexiconScore, byte ucTypographicScore)
            {
                // A zero lexicon score forces a total of 0. Any other lexicon score falls through
                // to the default sum.
                return ucLexiconScore == 0 ? 0 : base.ComputeScore(uiOcrEngineTotalScore, ucOcrScore, ucLexiconScore, ucTypographicScore);
            }
        }

        // Job 10: a caller's score builds on the default one.
        [Fact]
        public void AdvancedDecision_CallersOverrideDecidesTheScore()
        {
            using CAdvancedDecision decision = new LexiconFirstDecision();

            Assert.Equal(0u, decision.ComputeScore(900, 200, 0, 100));
            // The lexicon score 120 is not zero, so the default sum applies: 900 + 50 + 120 + 80 =
            // 1150.
            Assert.Equal(1150u, decision.ComputeScore(900, 50, 120, 80));
        }

        // The default score: the engine's total score plus the OCR, lexicon and typographic scores.
        [Fact]
        public void AdvancedDecision_DefaultScoreIsComputedFromTheScores()
        {
            using var decision = new CAdvancedDecision();

            Assert.Equal(1000u + 255 + 10 + 3, decision.ComputeScore(1000, 255, 10, 3));
        }
    }
}
