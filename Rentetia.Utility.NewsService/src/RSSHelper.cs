using System;
using System.Collections.Generic;
using System.Diagnostics;
using Rentetia.Portal.Core;
using Rentetia.Portal.Core.DataInterfaces;
using Rentetia.Portal.Data;
using FeedDotNet;
using FeedDotNet.Common;

namespace Rentetia.Utility.NewsService
{
    public sealed class RSSHelper
    {
        #region Methods
        /// <summary>
        /// Reads every section feed of the source, saves new or newer items, then deletes old
        /// feeds.
        /// </summary>
        public void CrawlFeeds(int sourceId)
        {
            int daysToKeep = 7;
            INewsDao ndao = new NewsDao();
            NewsFeed feed = null;
            NewsSection section = null;
            string guidStr = string.Empty;
            bool isNew = false;
            
            try
            {
                // A missing setting or text that does not parse falls back to 7 days.
                daysToKeep = int.Parse(System.Configuration.ConfigurationManager.AppSettings["DaysToKeep"]);
            }
            catch
            {
                // Use default setting.
                daysToKeep = 7;
            }
            
            Feed newsFeed;
            NewsSource source = ndao.GetNewsSource(sourceId);

            foreach (NewsSourceSection nss in source.NewsSourceSection)
            {
                try
                {
                    section = ndao.GetNewsSection(nss.SectionId);
                    newsFeed = FeedReader.Read(nss.RSSUri);

                    foreach(FeedItem item in newsFeed.Items)
                    {
                        // Attempt to retrieve existing feed, since a feed can now be 
                        // a part of many sections. We should update it if we find an
                        // existing one.
                        // An item with neither a guid nor a link cannot be told apart, and is skipped.
                        if (item.Guid == null && item.WebUris.Count == 0)
                            continue;
                        guidStr = (item.Guid != null) ? item.Guid.Id : item.WebUris[0].Uri;

                        // Items are looked up per source, so the same item appearing in several
                        // sections updates one stored feed.
                        feed = ndao.GetNewsFeed(guidStr, nss.SourceId);
                        isNew = (feed == null);

                        if (isNew)
                        {
                            feed = new NewsFeed();
                        }

                        // An item is saved if it is new, lacks either date, or has a date later
                        // than the stored update time, so items without dates are rewritten on
                        // every crawl.
                        if (isNew || !item.Updated.HasValue || feed.DateUpdated.Value.ToUniversalTime() < item.Updated.Value ||
                            !item.Published.HasValue || feed.DateUpdated.Value.ToUniversalTime() < item.Published.Value)
                        {
                            feed.Caption = item.Title;
                            feed.FullText = item.ContentOrSummary;
                            feed.Guid = guidStr;

                            // Just use the first URL, if any. There should not be more than 1 anyway.
                            feed.Uri = item.WebUris.Count > 0 ? item.WebUris[0].Uri : null;

                            if (item.Updated.HasValue)
                            {
                                feed.DateUpdated = item.Updated.Value.ToUniversalTime();
                            }

                            // Only set DateCreated if we have a publish date.
                            if (item.Published.HasValue)
                            {
                                // Published sets the creation date and, without an update date,
                                // also the update date.
                                feed.DateCreated = item.Published.Value.ToUniversalTime();
                                if (!item.Updated.HasValue)
                                {
                                    // If there is no update time, we can always fall back on pub timestamp.
                                    feed.DateUpdated = item.Published.Value.ToUniversalTime();
                                }
                            }
                            if (!item.Published.HasValue && !item.Updated.HasValue)
                            {
                                // With no dates at all both timestamps become the crawl time.
                                feed.DateUpdated = DateTime.Now.ToUniversalTime();
                            }
                            if (!item.Published.HasValue)
                            {
                                feed.DateCreated = DateTime.Now.ToUniversalTime();
                            }

                            // The account the service runs under is stored as the editor.
                            feed.UserUpdated = System.Security.Principal.WindowsIdentity.GetCurrent().Name;

                            // A stored feed already has its source, loaded in another context.
                            if (isNew)
                            {
                                feed.UserCreated = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                                feed.NewsSource = source;
                            }

                            ndao.SaveFeed(feed, section);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failing section is logged whole, and the remaining sections and the
                    // clean-up still run.
                    Log.LogEvent(EventLogEntryType.Error,
                        String.Format("Error occurred for source id: {0}, section id: {1}{2}{3}", sourceId, nss.SectionId, System.Environment.NewLine, ex.ToString()));
                }
            }

            // Delete old feeds.
            try
            {
                // Failure to delete old feeds is ignored so that the crawl still counts as done.
                ndao.DeleteOldFeeds(daysToKeep);
            }
            catch
            {
                // Ignore exception, not important enough to trip loop.
            }
        }
        #endregion
    }
}
