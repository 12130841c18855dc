/*
 * Hosts one news-feed worker per configured news source inside a Windows service. OnStart loads
 * the sources through the data layer, builds a NewsFeedService for each with the shared timer
 * interval, and runs its Start method on its own thread; the workers and their threads are kept in
 * two lists. OnStop asks every worker to stop without waiting, allows five seconds, then aborts
 * any thread still running. StartService and StopService make the same start and stop steps
 * callable from outside the service control manager.
 */
using Rentetia.Portal.Core;
using Rentetia.Portal.Data;
using FeedDotNet;
using FeedDotNet.Common;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;

namespace Rentetia.Utility.NewsService
{
    class NewsFeedServiceHost : ServiceBase
    {
        //service delegate
        public delegate void OnStopDelegate();

        private Portal.Core.DataInterfaces.INewsDao _dao;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Filled in step with instances by OnStart, one entry per started source; OnStop aborts
        /// whichever of these threads are still alive.
        /// </summary>
        private List<Thread> threads = new List<Thread>();
        private List<IService> instances = new List<IService>();

        public NewsFeedServiceHost()
        {
            InitializeComponent();

            _dao = new Portal.Data.NewsDao();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "NewsFeedServiceHost";
        }

        #endregion

        public void StartService(string[] args)
        {
            OnStart(args);
        }

        public void StopService()
        {
            OnStop();
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                IService instance = null;

                // A missing TimerInterval setting keeps each worker's 30 minute default, while a
                // non-numeric one throws and is logged below, so no worker starts.
                string interval = System.Configuration.ConfigurationManager.AppSettings["TimerInterval"];
                Int32? timerInterval = interval == null ? (Int32?)null : Convert.ToInt32(interval);

                // An exception here or while starting any worker ends the loop early; workers
                // already started stay in both lists so OnStop can still stop them.
                List<NewsSource> sources = _dao.GetNewsSources();

                Log.LogEvent(EventLogEntryType.Information, 
                    string.Format("{0} services will be started for as many sources.",
                    sources.Count));

                foreach (var source in sources)
                {
                    instance = new NewsFeedService(source.Id, timerInterval);
                    // Each worker is initialized and recorded before its thread starts, so OnStop
                    // reaches it even if the thread has not yet run.
                    instance.Initialize(null);
                    instances.Add(instance);

                    ThreadStart start = new ThreadStart(instance.Start);

                    SecuritySwitchThread thread = new SecuritySwitchThread(start, null);

                    thread.Start();

                    // The underlying thread is kept rather than the wrapper, because OnStop needs
                    // IsAlive and Abort on it.
                    threads.Add(thread.BaseThread);
                }
            }
            catch (Exception ex)
            {
                Log.LogEvent(EventLogEntryType.Error,
                    ex.ToString());
            }
        }

        protected override void OnStop()
        {
            foreach (var instance in instances)
            {
                try
                {
                    if (instance != null)
                    {
                        OnStopDelegate stop = new OnStopDelegate(instance.Stop);
                        // BeginInvoke returns at once, so every worker gets its stop request
                        // without waiting on the others; the catch only covers failures to begin
                        // the call.
                        stop.BeginInvoke(null, null);
                    }
                }
                catch (Exception ex)
                {
                    Log.LogEvent(EventLogEntryType.Error,
                        ex.ToString());
                }
            }

            //give the threads a few seconds to complete themselves before aborting

            Thread.Sleep(5000);

            foreach (var thread in threads)
            {
                try
                {
                    if (thread != null)
                    {
                        // Only threads still running after the five-second wait are aborted;
                        // finished ones are skipped.
                        if (thread.IsAlive)
                        {
                            thread.Abort();
                        }
                    }

                }
                catch (Exception ex)
                {
                    Log.LogEvent(EventLogEntryType.Error,
                        ex.ToString());
                }
            }
        }
    }
}
