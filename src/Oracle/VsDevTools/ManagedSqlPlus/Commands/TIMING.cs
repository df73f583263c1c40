/*
 * Handles the TIMING command with named stopwatches kept on a stack. Parse maps the tokens to a
 * mode and an optional name. Execute always applies them to the session's TIMING instance, so the
 * stack lasts from one command to the next. START pushes a running timer, SHOW reports the top
 * timer's elapsed time without stopping it, and STOP pops and stops the top one. Bare TIMING
 * reports how many timers are active.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Pairs a timer name with a stopwatch that is created only when Start is called.
    /// </summary>
    internal class OracleSQLPlusTimer
    {
        private Stopwatch timer;

        public Stopwatch Timer
        {
            get { return timer; }
            set { timer = value; }
        }

        private string m_Name;

        public OracleSQLPlusTimer(string timerName)
        {
            this.m_Name = timerName;
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Creates and starts the stopwatch only once; further calls leave it running unchanged.
        /// </summary>
        internal void Start()
        {
            if (timer == null)
            {
                timer = new Stopwatch();
                timer.Start();
            }
        }

        /// <summary>
        /// Empty until Start has been called. Otherwise the format is hh:mm:ss.cc; for example, 1
        /// minute 5.437 seconds gives "00:01:05.43".
        /// </summary>
        public string ElapsedTime
        {
            get
            {
                var retVal = string.Empty;
                if (timer != null)
                {
                    TimeSpan ts = timer.Elapsed;
                    // Integer division truncates milliseconds to hundredths, so 437 becomes 43.
                    retVal = string.Format("{0:00}:{1:00}:{2:00}.{3:00}", ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds / 10);
                }
                return retVal;
            }
        }

        /// <summary>
        /// Requires an earlier Start, since timer is null before it. SetValues starts every timer
        /// it pushes, so popped timers meet this.
        /// </summary>
        internal void Stop()
        {
            timer.Stop();
        }
    }

    internal class OracleSQLPlusTimingCommand : OracleSQLPlusISQLPlusCommand
    {
        /// <summary>
        /// A stack, so the most recently started timer is the current one.
        /// </summary>
        private Stack<OracleSQLPlusTimer> m_Timers;

        public OracleSQLPlusTimingCommand()
        {
            this.Timers = new Stack<OracleSQLPlusTimer>();
        }

        public Stack<OracleSQLPlusTimer> Timers
        {
            get { return m_Timers; }
            set { m_Timers = value; }
        }

        public string Name
        {
            get { return "TIMING"; }
        }

        internal static string Keyword
        {
            get { return "TIMI[NG]"; }
        }

        private static string KeywordRegex
        {
            get
            {
                if (String.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
                }
                return _KeywordRegex;
            }
            set
            {
                _KeywordRegex = value;
            }
        }

        private static string _KeywordRegex;

        internal override string GetKeywordRegex()
        {
            return OracleSQLPlusTimingCommand.KeywordRegex;
        }

        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession)
        {
            Tuple<TimingMode, string> parsedResult = Parse(iSQLCommand.ModifiedSQL.RemoveContinuationChar());
            // Runs SetValues on sQLPLUSSession.TIMING, not on this instance, so all timers live in
            // the session's object.
            return new OracleSQLPlusResultContainer(sQLPLUSSession.TIMING.SetValues(parsedResult.Item1, parsedResult.Item2));
        }

        private string SetValues(TimingMode mode, string timerName)
        {
            var retVal = string.Empty;
            switch (mode)
            {
                case TimingMode.LIST:
                    // Reports the count of active timers, or "no" when the stack is empty.
                    retVal = string.Format(OracleSQLPlusConstants.TIMING_COMMAND_MESSAGE, Timers.Count == 0 ? "no" : Timers.Count.ToString());
                    break;

                case TimingMode.START:
                    // The name may be empty; an unnamed timer is still pushed and counted.
                    var timer = new OracleSQLPlusTimer(timerName);
                    timer.Start();
                    Timers.Push(timer);
                    break;

                case TimingMode.SHOW:
                    if (this.CurrentTimer != null)
                    {
                        // The "timing for" line appears only for a named timer. The elapsed line
                        // always starts with a newline, so output for an unnamed timer begins with
                        // a blank line.
                        if (!string.IsNullOrEmpty(CurrentTimer.Name))
                        {
                            retVal = string.Format(OracleSQLPlusConstants.TIMING_FOR, CurrentTimer.Name);
                        }

                        retVal += Environment.NewLine + string.Format(OracleSQLPlusConstants.ELAPSED, CurrentTimer.ElapsedTime); 
                    }
                    else
                    {

                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.NO_TIMING_ELEMENTS_TO_SHOW);
                    }
                    break;

                case TimingMode.STOP:
                    if (this.CurrentTimer != null)
                    {
                        // The popped timer is stopped and dropped, making the one below it
                        // current.
                        Timers.Pop().Stop();
                    }
                    else
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.NO_TIMING_ELEMENTS_TO_STOP);
                    }
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// One token gives LIST. A second token of SHOW, STOP or START, in any case, selects that
        /// mode, and for START a third token, with quotes removed, becomes the name. For example,
        /// "TIMING START load" gives (START, "load"). Tokens after these are ignored, and any other
        /// second word throws UNKNOWN_COMMAND_OPTION.
        /// </summary>
        private Tuple<TimingMode, string> Parse(string commandText)
        {
            var mode = TimingMode.NONE;
            var timerName = string.Empty;
            var tokens = commandText.GetTokens();
            if (tokens.Count == 1)
            {
                mode = TimingMode.LIST;
            }
            else if (tokens.Count > 1)
            {
                if (string.Equals(tokens[1].Value, "SHOW", StringComparison.OrdinalIgnoreCase))
                {
                    mode = TimingMode.SHOW;
                }
                else if (string.Equals(tokens[1].Value, "STOP", StringComparison.OrdinalIgnoreCase))
                {
                    mode = TimingMode.STOP;
                }
                else if (string.Equals(tokens[1].Value, "start", StringComparison.OrdinalIgnoreCase))
                {
                    mode = TimingMode.START;
                    if (tokens.Count > 2)
                    {
                        timerName = tokens[2].Value.RemoveQuotesFromStringIfQuoted();
                    }
                }
                else
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.UNKNOWN_COMMAND_OPTION, this.Name, tokens[1].Value);
                }
            }

            return new Tuple<TimingMode, string>(mode, timerName);
        }

        /// <summary>
        /// The top of the stack, or null when no timer is running; SHOW and STOP use null to raise
        /// their errors.
        /// </summary>
        public OracleSQLPlusTimer CurrentTimer
        {
            get
            {
                if (Timers.Count > 0)
                {
                    return Timers.Peek();
                }
                return null;
            }
        }

    }
}
