using iDRSSetupLibNet;

namespace SetupSample
{
    /// <summary>
    /// What a sample program of the library does first: set the engine up from the working
    /// directory's licenses.txt, check that the modules it needs are ready, and unload.
    /// </summary>
    internal static class Program
    {
        private static int Main()
        {
            int iResult = SampleUtils.SetupIDRS();
            if (iResult == 0 && !SampleUtils.IsIDRSEnvironmentReady(true, false, false, false, false))
            {
                iResult = -1;
            }
            SampleUtils.UnloadIDRS();
            return iResult;
        }
    }
}
