/*
 * Tests the barcode detailed parameters. The tests cover enabling engines and barcode types,
 * confidence thresholds, extra operations, specific options, the engines' priority order, cloning,
 * and refusal of bad engine numbers, indexes and ranges. Order lists engines by priority index 1
 * to 3, and Engines lists the current engine set from index 0. Engines are numbered from 1, as the
 * refusals of engine 4 and priority 0 show.
 */
using System.Linq;
using Xunit;

namespace IDRSNET.Tests
{
    public class BarcodeParametersTests
    {
        // The stand-in's barcode engines are 1, 2 and 3, in that order of priority at first.
        private static uint[] Order(CBarcodeDetailedParameters p) =>
            Enumerable.Range(1, 3).Select(i => p.GetEngineWithPriorityIndex((uint)i)).ToArray();

        /// <summary>
        /// GetCount gives the size of the set. Set indexes run from 0, unlike priority indexes,
        /// which start at 1.
        /// </summary>
        private static uint[] Engines(CBarcodeEngineSet set) =>
            Enumerable.Range(0, (int)set.GetCount()).Select(i => set.GetAt((uint)i)).ToArray();

        // Job 11: set up the engines for a barcode context and read back the engines in use.
        [Fact]
        public void DetailedParameters_ConfigureEnginesForAContext()
        {
            using var parameters = new CBarcodeDetailedParameters();
            using var context = new CBarcodeContext();
            using var extra = new CBarcodeEngineExtraOperationsSet();
            using var options = new CBarcodeSpecificOptions();

            // Engine 1 gets the EXTRA type with the extra value 77 enabled and a threshold of 60.
            // The same type with 78 stays off, as checked below.
            parameters.EnableBarcodeTypeForEngine(1, IDRS_BARCODE_TYPE.IDRS_BARCODE_EXTRA, 77, true);
            parameters.SetEngineConfidenceThresholdForBarcodeType(1, IDRS_BARCODE_TYPE.IDRS_BARCODE_EXTRA, 77, 60);
            parameters.EnableBarcodeTypeForEngine(3, IDRS_BARCODE_TYPE.IDRS_BARCODE_QR_CODE, 0, true);
            // Disabling engine 2 drops it from the current set, leaving engines 1 and 3, and
            // IsEngineUsedForRecognition then reports false for it.
            parameters.EnableBarcodeEngine(2, false);
            parameters.SetEngineExtraOperations(3, extra);
            parameters.SetEngineBarcodesSpecificOptions(3, options);
            parameters.BehaviourOnError = IDRS_BARCODE_ENGINE_ON_ERROR_BEHAVIOUR.IDRS_BARCODE_ENGINE_ON_ERROR_CONTINUE;

            using (var set = parameters.CurrentBarcodeEngineSet)
                Assert.Equal(new uint[] { 1, 3 }, Engines(set));
            Assert.True(parameters.IsEngineUsedForRecognition(1, context));
            Assert.False(parameters.IsEngineUsedForRecognition(2, context));
            Assert.False(parameters.IsBarcodeTypeForEngineEnabled(1, IDRS_BARCODE_TYPE.IDRS_BARCODE_EXTRA, 78));
            Assert.Equal(60, parameters.GetEngineConfidenceThresholdForBarcodeType(1, IDRS_BARCODE_TYPE.IDRS_BARCODE_EXTRA, 77));
            using var read = new CBarcodeEngineExtraOperationsSet();
            Assert.True(parameters.GetEngineExtraOperations(3, read));
            // Extra operations were never set on engine 1, so reading them returns false.
            Assert.False(parameters.GetEngineExtraOperations(1, read));
            // The options taken at index 0 are disposed after RemoveAll. The count afterwards is
            // 0.
            using (parameters.GetEngineBarcodeSpecificOptionsAt(3, 0))
                Assert.True(parameters.RemoveAllEngineBarcodesSpecificOptions(3));
            Assert.Equal(0u, parameters.GetEngineBarcodeSpecificOptionsCount(3));
        }

        [Fact]
        public void ModifyEnginePriority_ReordersTheEnginesAndEveryReadingAgrees()
        {
            using var parameters = new CBarcodeDetailedParameters();

            // The order starts as 1, 2, 3, and LAST moves engine 1 to the end, giving 2, 3, 1.
            parameters.ModifyEnginePriority(1, IDRS_BARCODE_ENGINE_PRIORITY_CHANGE.IDRS_BARCODE_ENGINE_PRIORITY_LAST);
            Assert.Equal(new uint[] { 2, 3, 1 }, Order(parameters));
            // UP on engine 1 swaps it with engine 3, giving 2, 1, 3. UP on engine 2, which is
            // already first, leaves the order unchanged.
            parameters.ModifyEnginePriority(1, IDRS_BARCODE_ENGINE_PRIORITY_CHANGE.IDRS_BARCODE_ENGINE_PRIORITY_UP);
            parameters.ModifyEnginePriority(2, IDRS_BARCODE_ENGINE_PRIORITY_CHANGE.IDRS_BARCODE_ENGINE_PRIORITY_UP);
            Assert.Equal(new uint[] { 2, 1, 3 }, Order(parameters));
            // FIRST on engine 3 gives 3, 2, 1. DOWN on engine 2 then swaps it with engine 1,
            // giving 3, 1, 2.
            parameters.ModifyEnginePriority(3, IDRS_BARCODE_ENGINE_PRIORITY_CHANGE.IDRS_BARCODE_ENGINE_PRIORITY_FIRST);
            parameters.ModifyEnginePriority(2, IDRS_BARCODE_ENGINE_PRIORITY_CHANGE.IDRS_BARCODE_ENGINE_PRIORITY_DOWN);

            Assert.Equal(new uint[] { 3, 1, 2 }, Order(parameters));
            // GetEnginePriority is the inverse of the order: engines 3, 1 and 2 have priorities 1,
            // 2 and 3.
            Assert.Equal(new uint[] { 1, 2, 3 }, new uint[] { 3, 1, 2 }.Select(parameters.GetEnginePriority).ToArray());
            // Both results agree with true meaning the first engine comes before the second: 3 is
            // ahead of 2, but 2 is behind 1.
            Assert.True(parameters.CompareEnginePriorities(3, 2));
            Assert.False(parameters.CompareEnginePriorities(2, 1));
            using var set = parameters.CurrentBarcodeEngineSet;
            Assert.Equal(new uint[] { 3, 1, 2 }, Engines(set));
        }

        [Fact]
        public void Clone_IsIndependentOfItsSource()
        {
            using var source = new CBarcodeDetailedParameters();
            source.SetWorkDepthRange(1, 10, 20);
            // The clone has no using declaration. The source is disposed first and the clone is
            // read afterwards, which shows that the clone does not depend on the source's native
            // object.
            var clone = source.Clone();

            clone.SetWorkDepthRange(1, 30, 40);
            clone.ModifyEnginePriority(3, IDRS_BARCODE_ENGINE_PRIORITY_CHANGE.IDRS_BARCODE_ENGINE_PRIORITY_FIRST);
            clone.EnableBarcodeTypeForEngine(2, IDRS_BARCODE_TYPE.IDRS_BARCODE_CODE_128, 0, true);
            clone.SetAutomaticEncodingDetection(IDRS_BARCODE_AUTOMATIC_ENCODING_DETECTION.IDRS_BARCODE_ENCODING_DETECTION_SHIFT_JIS, true);
            // A change made to the source after cloning does not reach the clone either, as
            // HasSpecificWorkDepth(1) on the clone shows.
            source.SetSpecificWorkDepth(1, 15);

            byte min = 0, max = 0;
            source.GetWorkDepthRange(1, ref min, ref max);
            Assert.Equal((10, 20), (min, max));
            Assert.Equal(new uint[] { 1, 2, 3 }, Order(source));
            Assert.False(source.IsBarcodeTypeForEngineEnabled(2, IDRS_BARCODE_TYPE.IDRS_BARCODE_CODE_128, 0));
            Assert.False(source.GetAutomaticEncodingDetectionStatus(IDRS_BARCODE_AUTOMATIC_ENCODING_DETECTION.IDRS_BARCODE_ENCODING_DETECTION_SHIFT_JIS));
            source.Dispose();
            Assert.False(clone.HasSpecificWorkDepth(1));
            clone.GetWorkDepthRange(1, ref min, ref max);
            Assert.Equal((30, 40), (min, max));
            Assert.True(clone.IsBarcodeTypeForEngineEnabled(2, IDRS_BARCODE_TYPE.IDRS_BARCODE_CODE_128, 0));
            clone.Dispose();
        }

        [Fact]
        public void BadRangeEngineOrIndex_IsRefusedWithErrParam()
        {
            using var parameters = new CBarcodeDetailedParameters();
            parameters.SetWorkDepthRange(2, 5, 9);

            void Refused(System.Action call) => Assert.Equal(IDRS_ERROR.ERR_PARAM, Assert.Throws<CIDRSException>(call).ErrorCode);
            // The refused calls are a range with min above max, engine 4, priority 0, priority
            // index 4, and an options index on engine 2, which has no options.
            Refused(() => parameters.SetWorkDepthRange(2, 9, 5));
            Refused(() => parameters.EnableBarcodeEngine(4, true));
            Refused(() => parameters.GetEnginePriority(0));
            Refused(() => parameters.GetEngineWithPriorityIndex(4));
            Refused(() => parameters.GetEngineBarcodeSpecificOptionsAt(2, 0));

            // The refused SetWorkDepthRange left engine 2's range at 5 to 9.
            byte min = 0, max = 0;
            parameters.GetWorkDepthRange(2, ref min, ref max);
            Assert.Equal((5, 9), (min, max));
        }
    }
}
