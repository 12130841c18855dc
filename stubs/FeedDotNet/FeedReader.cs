// Stand-in for the FeedDotNet library (not served by any registry): reads RSS 2.0 and Atom 1.0
// documents with System.ServiceModel.Syndication, exposing only the members RSSHelper uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Syndication;
using System.Xml;
using FeedDotNet.Common;

namespace FeedDotNet
{
    public static class FeedReader
    {
        /// <summary>
        /// Loads the feed at the URI (http:, https: or file:).
        /// </summary>
        public static Feed Read(string uri)
        {
            using (var reader = XmlReader.Create(uri, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
            {
                var feed = SyndicationFeed.Load(reader);
                return new Feed { Items = feed.Items.Select(ToItem).ToList() };
            }
        }

        private static FeedItem ToItem(SyndicationItem item)
        {
            var content = item.Content as TextSyndicationContent;
            return new FeedItem
            {
                Guid = string.IsNullOrEmpty(item.Id) ? null : new FeedGuid { Id = item.Id },
                Title = item.Title == null ? null : item.Title.Text,
                ContentOrSummary = content != null ? content.Text : (item.Summary == null ? null : item.Summary.Text),
                WebUris = item.Links.Where(l => string.IsNullOrEmpty(l.RelationshipType) || l.RelationshipType == "alternate")
                                    .Select(l => new FeedUri { Uri = l.Uri.ToString() }).ToList(),
                Updated = ToDate(item.LastUpdatedTime),
                Published = ToDate(item.PublishDate)
            };
        }

        private static DateTime? ToDate(DateTimeOffset value)
        {
            return value == default(DateTimeOffset) ? (DateTime?)null : value.UtcDateTime;
        }
    }
}

namespace FeedDotNet.Common
{
    public class Feed
    {
        public List<FeedItem> Items { get; set; }
    }

    public class FeedItem
    {
        /// <summary>The item's guid (RSS) or id (Atom); null when the item has none.</summary>
        public FeedGuid Guid { get; set; }
        public string Title { get; set; }
        public string ContentOrSummary { get; set; }
        public List<FeedUri> WebUris { get; set; }
        /// <summary>UTC; null when the document gives no update time.</summary>
        public DateTime? Updated { get; set; }
        /// <summary>UTC; null when the document gives no publish time.</summary>
        public DateTime? Published { get; set; }
    }

    public class FeedGuid
    {
        public string Id { get; set; }
    }

    public class FeedUri
    {
        public string Uri { get; set; }
    }
}
