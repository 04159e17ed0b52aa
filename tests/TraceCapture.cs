/*
 * While alive, a TraceCapture is registered in the global Trace.Listeners and gathers every Write
 * and WriteLine into Text. The assembly runs tests one at a time, so a capture sees only its own
 * test's output.
 */
using System;
using System.Diagnostics;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenneRel.P8Addin.Tests
{
    /// <summary>
    /// Collects what is written through Trace while it is alive.
    /// </summary>
    internal sealed class TraceCapture : TraceListener
    {
        private readonly StringBuilder _text = new StringBuilder();

        public TraceCapture() { Trace.Listeners.Add(this); }

        public string Text { get { return _text.ToString(); } }

        public override void Write(string message) { _text.Append(message); }

        public override void WriteLine(string message) { _text.AppendLine(message); }

        /// <summary>
        /// Removing the listener on dispose stops later tests from writing into a capture that is
        /// gone.
        /// </summary>
        protected override void Dispose(bool disposing) { Trace.Listeners.Remove(this); }
    }
}
