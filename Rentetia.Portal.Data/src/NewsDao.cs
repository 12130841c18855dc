/*
 * Reads and writes news sources, sections and feeds through an Entity Framework context that each
 * method refreshes with RenewContext before use. Most read methods open a ReadUncommitted
 * TransactionScope and materialize their results with ToList or FirstOrDefault before the scope is
 * disposed. Feed search goes through a stored procedure that reports a total count in an output
 * parameter. Hit counting and purging old feeds skip the entity model and send SQL text directly,
 * one over a fresh SqlConnection and the other over the context's store connection.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;
using Rentetia.Portal.Core;
using Rentetia.Portal.Core.DataInterfaces;
using IsolationLevel = System.Transactions.IsolationLevel;

namespace Rentetia.Portal.Data
{
    /// <summary>
    /// Performs the data operations for news sources, sections and feeds
    /// </summary>
    public class NewsDao : BaseDao, INewsDao
    {
        /// <summary>
        /// Database access class for news data
        /// </summary>
        public NewsDao()
            : base()
        { }
        
        /// <summary>
        /// Database access class for news data
        /// </summary>
        /// <param name="connectionString">The connection string to use</param>
        public NewsDao(string connectionString)
            : base(connectionString)
        { }

        public List<NewsSource> GetNewsSources()
        {
            using (var tranScope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions { IsolationLevel = IsolationLevel.ReadUncommitted }))
            {
                RenewContext();
                // Materializing here loads every source while the ReadUncommitted scope is still
                // open, so returning a deferred query would run it outside the scope.
                return Context.NewsSource.ToList();
            }
        }

        public dynamic GetNewsSourcesJSON()
        {
            using (var tranScope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions { IsolationLevel = IsolationLevel.ReadUncommitted }))
            {
                RenewContext();
                // Projects only Id and Name into anonymous objects, in whatever order the database
                // returns them.
                var query = from s in Context.NewsSource
                            select new { s.Id, s.Name };

                return query.ToList();
            }  
        }

        public NewsSource GetNewsSource(int sourceId)
        {
            using (var tranScope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions { IsolationLevel = IsolationLevel.ReadUncommitted }))
            {
                RenewContext();
                // Loads the source together with its NewsSourceSection rows; yields null when no
                // source has that id.
                return Context.NewsSource
                            .Include("NewsSourceSection")
                            .FirstOrDefault(s => s.Id == sourceId); 
            }
        }

        public NewsSection GetNewsSection(int sectionId)
        {
            using (var tranScope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions { IsolationLevel = IsolationLevel.ReadUncommitted }))
            {
                RenewContext();
                return Context.NewsSection
                            .FirstOrDefault(s => s.Id == sectionId); 
            }
        }

        public dynamic GetNewsSectionJSON()
        {
            using (var tranScope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions { IsolationLevel = IsolationLevel.ReadUncommitted }))
            {
                RenewContext();

                // Sorted by each section's Order value rather than by name or id.
                var query = from s in Context.NewsSection
                            orderby s.Order
                            select new {s.Id, s.Name};

                return query.ToList();
            }  
        }

        public dynamic SearchNewsFeeds(int? sectionId, int? sourceId, int pageSize, String search, int currentPage, DateTime? startDate, DateTime? endDate, NewsSortBy sortBy, out int totalRecords)
        {
            totalRecords = 0;
            this.RenewContext();
            // Wraps the term in % wildcards, so "rain" becomes "%rain%", and a null search becomes
            // "%%" because concatenating null adds nothing.
            search = "%" + search + "%";

            var totalRecordsParameter = new System.Data.Entity.Core.Objects.ObjectParameter("totalRecords", typeof(int));

            // The output count is filled in only when the procedure's results have been fully
            // read, which ToList does before the count is read below.
            List<NewsFeed> result = Context.SearchNewsFeed(sectionId, sourceId, pageSize, search, currentPage, startDate, endDate, (int)sortBy, totalRecordsParameter).ToList();
            // A null sourceId, which the procedure accepts, or an unknown one leaves the name null.
            NewsSource source = Context.NewsSource.FirstOrDefault(s => s.Id == sourceId);
            string sourceName = source == null ? null : source.Name;

            totalRecords = Convert.ToInt32(totalRecordsParameter.Value);

            // The projection runs in memory over the loaded list and repeats the same sourceId and
            // sourceName on every row.
            return result.Select(f => new
                                                          {
                                                              f.Id,
                                                              f.Caption,
                                                              f.FullText,
                                                              f.Uri,
                                                              f.DateUpdated,
                                                              f.Weighting,
                                                              sourceId,
                                                              sourceName
                                                          });
        }

        public void HitUpdate(int id)
        {
            this.RenewContext();
            // Opens its own connection from the ApplicationServices connection string, separate
            // from the entity context.
            using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["ApplicationServices"].ConnectionString))
            {
                using (SqlCommand command = new SqlCommand())
                {
                    command.Connection = conn;
                    // Incrementing in one UPDATE statement lets concurrent hits each add one
                    // rather than overwrite one another; an unknown id updates no rows and raises
                    // nothing.
                    command.CommandText = "UPDATE NewsFeed SET HitCount = HitCount+1 WHERE [Id] = @id";
                    command.Parameters.AddWithValue("@id", id);
                    
                    if (conn.State != ConnectionState.Open)
                        command.Connection.Open();

                    command.ExecuteNonQuery();
                }
            }
        }
        
        public dynamic GetNewsFeeds(int sourceId, DateTime startDate, DateTime endDate, NewsSortBy sortBy)
        {
            using (var tranScope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions { IsolationLevel = IsolationLevel.ReadUncommitted }))
            {
                RenewContext();
                // The window excludes startDate and includes endDate, and feeds with a null or
                // whitespace-only caption are dropped.
                var query = from f in Context.NewsFeed
                            where 
                                f.DateUpdated > startDate &&
                                f.DateUpdated <= endDate &&
                                f.NewsSource.Id == sourceId &&
                                f.Caption != null &&
                                f.Caption.Trim() != string.Empty
                            select new { f.Id, f.Caption, f.FullText, f.Uri, f.DateUpdated, f.Weighting };

                // Any sortBy other than the two handled cases leaves the query unordered.
                switch (sortBy)
                {
                    case NewsSortBy.dateUpdated:
                        query = query.OrderByDescending(q => q.DateUpdated);
                        break;
                    case NewsSortBy.weight:
                        // Equal weightings fall back to newest first.
                        query = query.OrderByDescending(q => q.Weighting).ThenByDescending(q => q.DateUpdated);
                        break;
                }

                return query.ToList();
            }
        }
        
        public NewsFeed GetNewsFeed(string guid, int sourceId)
        {
            // Disposed in the finally block below, which works the same way as a using block.
            var tranScope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions { IsolationLevel = IsolationLevel.ReadUncommitted });
            try
            {
                this.RenewContext();
                         
                // A feed is matched by its Guid within one source, and its sections and source are
                // loaded with it; null comes back when nothing matches.
                var query = from f in Context.NewsFeed.Include("NewsSection").Include("NewsSource")
                            where
                                        f.Guid == guid &&
                                        f.NewsSource.Id == sourceId
                            select f;

                return query.FirstOrDefault();
            }
            finally
            {
                if (tranScope != null)
                    tranScope.Dispose();
            }
        }

        public void SaveFeed(NewsFeed feed, NewsSection section)
        {
            this.RenewContext();
            // feed and section must be non-null and feed.NewsSource must be set, since their ids
            // are read here without checks.
            NewsFeed currentFeed = Context.NewsFeed.Include("NewsSection").FirstOrDefault(f => f.Id == feed.Id);
            NewsSection currentSection = Context.NewsSection.FirstOrDefault(s => s.Id == section.Id);
            NewsSource currentSource = Context.NewsSource.FirstOrDefault(s => s.Id == feed.NewsSource.Id);

            if (currentFeed == null)
            {
                currentFeed = new NewsFeed();
            }

            // The section is added only when it is not already linked, so saving the same feed and
            // section twice does not add a second link.
            if (!currentFeed.NewsSection.Contains(currentSection))
            {
                currentFeed.NewsSection.Add(currentSection);
            }
            
            // Every field below is copied from the incoming feed, so the stored values become
            // exactly those the caller passed in, including null ones.
            currentFeed.NewsSource = currentSource;
            currentFeed.Caption = feed.Caption;
            currentFeed.Guid = feed.Guid;
            currentFeed.FullText = feed.FullText;
            currentFeed.Uri = feed.Uri;
            currentFeed.UserCreated = feed.UserCreated;
            currentFeed.UserUpdated = feed.UserUpdated;
            currentFeed.DateCreated = feed.DateCreated;
            currentFeed.DateUpdated = feed.DateUpdated;

            Context.SaveChanges();
        }

        public void DeleteOldFeeds(int daysToKeep)
        {
            // The first statement removes the NewsFeedSection rows that point at the feeds which
            // the second statement then deletes; rows flagged DoNotDelete are kept by both.
            string sql = @"DELETE FROM NewsFeedSection WHERE 
                                                     NewsId IN (SELECT Id FROM NewsFeed WHERE
                                                                DateUpdated < @cutoff AND DoNotDelete = 0)";

            // The cutoff is local now minus daysToKeep, converted to UTC and cut to midnight; with
            // daysToKeep 30 and the local time 30 days back at 14:00, anything updated before
            // 00:00 of that UTC day is removed.
            DateTime dt = DateTime.Now;
            dt = dt.AddDays(daysToKeep * -1);
            dt = dt.ToUniversalTime();

            // Both deletes run as one batch, parted by a semicolon, sharing the single cutoff parameter.
            sql += String.Format(";{0}DELETE FROM NewsFeed WHERE DateUpdated < @cutoff AND DoNotDelete = 0", 
                Environment.NewLine);

            this.RenewContext();
            // The DELETE text is store SQL, so it runs on the store connection under the context's.
            DbConnection connection = ((System.Data.Entity.Core.EntityClient.EntityConnection)Context.Connection).StoreConnection;
            // The connection is opened only if it is closed, and the finally block below closes it
            // once the batch has run.
            if (connection.State != ConnectionState.Open) connection.Open();
            DbCommand command = connection.CreateCommand();
            command.CommandText = sql;
            command.CommandType = CommandType.Text;
            DbParameter cutoffParameter = command.CreateParameter();
            cutoffParameter.ParameterName = "cutoff";
            cutoffParameter.Value = dt.Date;
            command.Parameters.Add(cutoffParameter);
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        public List<Rentetia.Portal.Core.NewsSourceSection> GetNewsSourceSection(int sourceId)
        {
             using (var tranScope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions { IsolationLevel = IsolationLevel.ReadUncommitted }))
             {
                 this.RenewContext();

                 var result = from s in Context.NewsSourceSection
                              where s.SourceId == sourceId
                              select s;
                 
                 return result.ToList();
             }
        }

    }
}
