using System;
using System.IO;
using Xunit;

// Console and working directory are process-wide: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IDRSNET.Tests
{
    /// <summary>
    /// Runs a test in a fresh working directory with the console's input given and its output
    /// and error captured; restores both on Dispose.
    /// </summary>
    internal sealed class ConsoleSession : IDisposable
    {
        private readonly TextReader m_oldIn = Console.In;
        private readonly TextWriter m_oldOut = Console.Out;
        private readonly TextWriter m_oldError = Console.Error;
        private readonly string m_oldDirectory = Directory.GetCurrentDirectory();
        private readonly StringWriter m_out = new StringWriter();
        private readonly StringWriter m_error = new StringWriter();

        public string Folder { get; } = Directory.CreateTempSubdirectory("idrs").FullName;

        public ConsoleSession(string strInput = "")
        {
            Console.SetIn(new StringReader(strInput));
            Console.SetOut(m_out);
            Console.SetError(m_error);
            Directory.SetCurrentDirectory(Folder);
        }

        public string Out => m_out.ToString();

        public string Error => m_error.ToString();

        public void Dispose()
        {
            Console.SetIn(m_oldIn);
            Console.SetOut(m_oldOut);
            Console.SetError(m_oldError);
            Directory.SetCurrentDirectory(m_oldDirectory);
            Directory.Delete(Folder, true);
        }
    }
}
