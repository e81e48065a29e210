/*
 * Checks that LoggerToFile appends one line per call to log.txt beside the test assembly, and that
 * a write blocked by an exclusive lock is dropped without throwing.
 */
using System;
using System.IO;
using Xunit;

namespace Logger.Tests
{
    public class LoggerToFileTests
    {
        private readonly string pathLog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt");

        [Fact]
        public void AddToLog_AppendsOneLinePerCallInOrder()
        {
            // GUID suffixes keep these lines distinct from lines left by earlier runs.
            string first = "first " + Guid.NewGuid();
            string second = "second " + Guid.NewGuid();

            new LoggerToFile().AddToLog("I", first);
            new LoggerToFile().AddToLog("E", second);

            string[] lines = File.ReadAllLines(pathLog);
            // EndsWith skips the timestamp prefix, which changes on every run.
            Assert.EndsWith(" I " + first, lines[lines.Length - 2]);
            Assert.EndsWith(" E " + second, lines[lines.Length - 1]);
        }

        [Fact]
        public void AddToLog_DoesNotThrowWhenLogIsLocked()
        {
            // FileMode.Open below throws if log.txt is missing, so this creates it first.
            File.AppendAllText(pathLog, "before" + Environment.NewLine);
            string before = File.ReadAllText(pathLog);

            // FileShare.None makes the logger's append fail while this stream is open.
            using (new FileStream(pathLog, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                new LoggerToFile().AddToLog("E", "locked " + Guid.NewGuid());
            }

            Assert.Equal(before, File.ReadAllText(pathLog));
        }
    }
}
