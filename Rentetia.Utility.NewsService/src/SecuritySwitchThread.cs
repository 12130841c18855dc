/*
 * Wraps a ThreadStart delegate in a new thread whose body just invokes that delegate. The thread
 * is created in the constructor but runs only when Start is called.
 */
using System.Xml;
using System.Threading;

namespace Rentetia.Utility.NewsService
{
    public class SecuritySwitchThread
    {
        #region Methods
        public SecuritySwitchThread(ThreadStart start, XmlNode xml)
        {
            serviceDelegate = start;
            runAs = xml;
            // The thread is created unstarted here. Calling Start twice makes Thread.Start throw.
            thread = new Thread(WrappingMethod);
        }

        public void Start()
        {
            this.thread.Start();
        }

        private void WrappingMethod()
        {
            this.serviceDelegate();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Exposes the wrapped thread so callers can join or interrupt it.
        /// </summary>
        public Thread BaseThread
        {
            get { return this.thread; }
        }
        #endregion

        #region Fields
        private ThreadStart serviceDelegate;
        private XmlNode runAs;
        private Thread thread;
        #endregion
    }
}
