/*
 * Measures elapsed wall-clock time for a named span and writes it through RenneRelLog.General,
 * usually when a using block disposes it. Finished segments add up in _elapsedTime, while
 * _startTime marks when the open segment began. Suspend adds the open segment to the total and
 * sets _startTime to DateTime.MinValue, which Suspend and LogCurrentState read as paused; Resume
 * starts a new segment.
 */
using System;

namespace RenneRel.Diagnostics
{
    public class RenneRelLogTimeSpan : IDisposable
    {
        /// <summary>
        /// Shared by every instance and incremented without a lock; each span's number in its label
        /// comes from it.
        /// </summary>
        private static int _counter;

        private readonly string _name;

        private DateTime _startTime = DateTime.Now;
        private TimeSpan _elapsedTime = TimeSpan.Zero;

        /// <summary>
        /// Field initializers run before the constructor body, so _id is already set when the name
        /// is built below.
        /// </summary>
        private readonly int _id = ++_counter;

        // set to not to print on dispose
        private bool _logAtDispose = true;

        ~RenneRelLogTimeSpan()
	    {
			// Finalizer calls Dispose(false)
			Dispose(false);
	    }

        public RenneRelLogTimeSpan()
            : this("", false)
        {
        }
        public RenneRelLogTimeSpan(string timeSpanName)
            : this(timeSpanName, true)
        {
        }

        public RenneRelLogTimeSpan(string timeSpanFormat, params object[] args)
            : this(string.Format(timeSpanFormat, args), true)
        {
        }

        public RenneRelLogTimeSpan(string timeSpanName, bool logAtStart)
        {
            // Example: name "Load" with id 3 gives 'Load' #3, while a null or empty name gives
            // <unnamed> #3.
            if (string.IsNullOrEmpty(timeSpanName))
                _name = string.Format("<unnamed> #{0}", _id);
            else
                _name = string.Format("'{0}' #{1}", timeSpanName, _id);
            if (logAtStart)
                RenneRelLog.General("Starting {0}\n\tStarted at: {1}", _name, _startTime);
        }

        public void SetLogAtDispose(bool logAtDispose)
        {
            _logAtDispose = logAtDispose;
        }

        public void Clear()
        {
            _elapsedTime = TimeSpan.Zero;
            _startTime = DateTime.Now;
        }

        public void Suspend()
        {
            DateTime now = DateTime.Now;
            if (_startTime != DateTime.MinValue)
                _elapsedTime += (now - _startTime);
            // A second Suspend in a row adds nothing, because the start is already MinValue.
            _startTime = DateTime.MinValue;
        }

        public void Resume()
        {
            _startTime = DateTime.Now;
        }

        public void LogCurrentState(string logMessage)
        {
            TimeSpan elapsedTime = _elapsedTime;
            DateTime now = DateTime.Now;
            if(_startTime != DateTime.MinValue)
            {
                elapsedTime += (now - _startTime);
            }

            // These are components, not totals: a span of 1 day 2 hours logs Hr: 2.
            if(string.IsNullOrEmpty(logMessage))
                RenneRelLog.General("Finished {0}\n\tFinished at: {1}\n\tHr: {2}, Min: {3}, Sec: {4}, mSec: {5}", _name,
                        now, elapsedTime.Hours, elapsedTime.Minutes, elapsedTime.Seconds, elapsedTime.Milliseconds);
            else
                RenneRelLog.General("{0} - {1}\n\tLogged at: {2}\n\tHr: {3}, Min: {4}, Sec: {5}, mSec: {6}", logMessage, _name,
                        now, elapsedTime.Hours, elapsedTime.Minutes, elapsedTime.Seconds, elapsedTime.Milliseconds);
        }

        public void LogCurrentState(string logMessageFormat, params object[] args)
        {
            LogCurrentState(string.Format(logMessageFormat, args));
        }

        protected virtual void Dispose(bool disposing)
        {
            // On the finalizer path nothing is logged; only an explicit Dispose writes the final
            // line.
            if (!disposing)
                return;

            if(!_logAtDispose)
                return;

            // An empty message selects the "Finished" format.
            LogCurrentState("");
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }
    }
}
