/*
 * NUnit test that constructs the service for source 5 and runs Start directly on the test thread.
 * Start returns only once its loop exits.
 */
using System.Collections.Generic;
using NUnit.Framework;
using Rentetia.Utility.NewsService;

namespace Rentetia.Utility.NewsService
{
    [TestFixture]
    public class TestNewsFeedService
    {
        [Test]
        public void TestRSSFeed()
        {
            IService testObj = new NewsFeedService(5);
            List<string> parameters = new List<string>();
            
            testObj.Initialize(parameters);
            testObj.Start();
        }
    }
}
