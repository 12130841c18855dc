/*
 * Runs a crawl-and-sleep loop for one news source on whatever thread calls Start. Each pass hands
 * the source id to RSSHelper.CrawlFeeds, logs any failure, then sleeps for the wait interval.
 * Stop, called from another thread, clears the shared loop flag and interrupts the thread that
 * Start recorded. Start must run before Stop for that interrupt to have a target.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;

namespace Rentetia.Utility.NewsService
{
    public sealed class NewsFeedService : IService
    {
        #region Fields
        private bool _continueLoop = true;
        private int _sourceId = 0;
        /// <summary>
        /// Default wait in milliseconds: 1800000 ms is 30 minutes.
        /// </summary>
        private int _waitInterval = 1800000;
        private RSSHelper _rssHelper = null;
        private Thread _workerThread = null;
        #endregion

        #region Construction
        public NewsFeedService(int sourceId)
        {
            _rssHelper = new RSSHelper();
            _sourceId = sourceId;
        }

        /// <summary>
        /// A null waitInterval keeps the 30-minute default.
        /// </summary>
        public NewsFeedService(int sourceId, int? waitInterval)
            : this(sourceId)
        {
            if (waitInterval.HasValue)
            {
                _waitInterval = waitInterval.Value;
            }
        }
        #endregion

        #region Methods
        public void Initialize(System.Collections.Generic.List<string> parameters)
        {
            
        }

        public void Start()
        {
            // Start blocks its caller, so the caller's own thread becomes the worker that Stop
            // interrupts.
            _workerThread = Thread.CurrentThread;
            try
            {
                Log.LogEvent(EventLogEntryType.Information, 
                    String.Format("Starting service for sourceId: {0}", _sourceId));

                // The flag is checked only here, after a full crawl and sleep, so on its own it
                // stops the loop at most one pass late.
                while (_continueLoop)
                {
                    #region Crawl Feeds
                    // A failing crawl is logged and the loop goes on to sleep and retry rather
                    // than ending the service.
                    try
                    {
                        _rssHelper.CrawlFeeds(_sourceId);
                    }
                    catch (ThreadInterruptedException)
                    {
                    }
                    catch (ThreadAbortException)
                    {
                    }
                    catch (Exception ex)
                    {
                        Log.LogEvent(EventLogEntryType.Error, 
                            String.Format("Error occurred for source id: {0}{1}{2}", _sourceId, System.Environment.NewLine, ex.ToString()));
                    }
                    #endregion

                    #region Sleep
                    // The sleep below uses whole seconds, so 1800000 ms becomes 1800 s, and any
                    // interval under 1000 ms gives no sleep at all. An interrupt during the sleep
                    // escapes to the outer catch and ends Start.
                    Log.LogEvent(EventLogEntryType.Information, String.Format("Sleeping for {0} milliseconds for source {1}.", _waitInterval, _sourceId));

                    // Sleep thread for wait interval.
                    Thread.Sleep(new TimeSpan(0, 0, _waitInterval / 1000));

                    Log.LogEvent(EventLogEntryType.Information, String.Format("Woke up for source {0}", _sourceId));
                    #endregion
                }
            }
            catch (ThreadInterruptedException)
            {
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                Log.LogEvent(EventLogEntryType.Error, 
                    String.Format("Error occurred for source id: {0}{1}{2}", _sourceId, System.Environment.NewLine, ex.ToString()));
            }
        }

        public void Stop()
        {
            Log.LogEvent(EventLogEntryType.Information, String.Format("Stopping service for sourceId: {0}", _sourceId));
            // The flag is cleared before the interrupt so that a loop woken mid-pass does not
            // begin another one.
            _continueLoop = false;
            // Wakes the loop's own thread from its sleep; the host calls Stop on another thread.
            if (_workerThread != null)
                _workerThread.Interrupt();
        }
        #endregion
    }
}
