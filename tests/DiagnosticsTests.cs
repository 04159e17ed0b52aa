/*
 * These tests attach a TraceCapture listener and check what RenneRelLogTimeSpan and RenneRelLog
 * write to Trace. A span writes a "Starting" line when built and a "Finished" line with hours,
 * minutes, seconds and milliseconds when disposed. Time between two Suspend calls is left out of
 * that reading. A span built with false, then given SetLogAtDispose(false), writes neither line.
 * Error writes the message, the exception and its inner exception.
 */
using System;
using System.Threading;
using RenneRel.Diagnostics;
using Xunit;

namespace RenneRel.P8Addin.Tests
{
    public class DiagnosticsTests
    {
        [Fact]
        public void TimeSpanLogsItsStartAndOnDisposeTheElapsedTime()
        {
            using (TraceCapture log = new TraceCapture())
            {
                using (new RenneRelLogTimeSpan("download"))
                {
                    Assert.Contains("Starting 'download' #", log.Text);
                    Thread.Sleep(20);
                }
                Assert.Contains("Finished 'download' #", log.Text);
                // The 20 ms sleep makes the pattern require zero seconds and a two-digit
                // millisecond value from 10 to 99.
                Assert.Matches(@"Hr: 0, Min: 0, Sec: 0, mSec: [1-9]\d", log.Text);
            }
        }

        [Fact]
        public void SuspendedTimeIsNotCountedAndNoLogWhenDisabled()
        {
            using (TraceCapture log = new TraceCapture())
            {
                // The false argument suppresses the "Starting" line.
                RenneRelLogTimeSpan span = new RenneRelLogTimeSpan("quiet", false);
                span.Suspend();
                Thread.Sleep(200);
                span.Suspend();
                span.LogCurrentState("midway");
                Assert.Contains("midway - 'quiet' #", log.Text);
                // The 200 ms between the two Suspend calls is not counted, so the reading stays at
                // one or two digits of milliseconds. Counting the pause would give 200 or more.
                Assert.Matches(@"Sec: 0, mSec: \d\d?\s", log.Text);
                // Without this call, Dispose would write the "Finished" line.
                span.SetLogAtDispose(false);
                span.Dispose();
                Assert.DoesNotContain("Starting", log.Text);
                Assert.DoesNotContain("Finished", log.Text);
            }
        }

        [Fact]
        public void ErrorNamesTheExceptionAndItsInnerException()
        {
            using (TraceCapture log = new TraceCapture())
            {
                RenneRelLog.Error("failed", new InvalidOperationException("outer", new FormatException("inner")));
                Assert.Contains("failed", log.Text);
                Assert.Contains("System.InvalidOperationException: outer", log.Text);
                Assert.Contains("Inner exception: System.FormatException: inner", log.Text);
            }
        }
    }
}
