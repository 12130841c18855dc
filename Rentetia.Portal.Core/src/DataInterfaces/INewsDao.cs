/*
 * Declares storage and retrieval of news feeds, sources and sections; several reads come in two
 * forms, a typed entity or list and an untyped object.
 */
namespace Rentetia.Portal.Core.DataInterfaces
{
    using System;
    using System.Collections.Generic;

    public interface INewsDao
    {
        void SaveFeed(NewsFeed feed, NewsSection section);
        void DeleteOldFeeds(int daysToKeep);
        NewsFeed GetNewsFeed(string guid, int sourceId);
        object GetNewsFeeds(int sourceId, DateTime startDate, DateTime endDate, NewsSortBy sortBy);
        /// <summary>
        /// Returns one page, chosen by pageSize and currentPage, and reports the overall match
        /// count through totalRecords.
        /// </summary>
        object SearchNewsFeeds(int? sectionId, int? sourceId, int pageSize, string search, int currentPage, DateTime? startDate, DateTime? endDate, NewsSortBy sortBy, out int totalRecords);
        List<NewsSource> GetNewsSources();
        object GetNewsSourcesJSON();
        NewsSource GetNewsSource(int sourceId);
        object GetNewsSectionJSON();
        NewsSection GetNewsSection(int sectionId);
        List<NewsSourceSection> GetNewsSourceSection(int sourceId);
        void HitUpdate(int id);
    }
}
