/*
 * Runs RSSHelper.CrawlFeeds on news source 20. Its two sections read local feed files through file
 * URIs: section 20 an RSS file and section 21 an Atom file, both in a fresh temporary folder for
 * each test. Each test writes the files it needs with Rss and Atom, crawls, and checks the stored
 * NewsFeed rows, using Sections to list the sections an item is linked to. The last two tests call
 * NewsDao.DeleteOldFeeds directly on rows they insert.
 */
using System;
using System.IO;
using System.Linq;
using NUnit.Framework;
using Rentetia.Portal.Data;
using Rentetia.Utility.NewsService;

namespace Rentetia.Portal.Tests.Rentetia.Portal.ProgramTests
{
	/// <summary>
	/// The news program's work: a source whose sections point at feed files on this machine.
	/// </summary>
	[TestFixture]
	public class NewsCrawlTests
	{
		private const int Source = 20;
		private string _folder;

		[SetUp]
		public void CreateSource()
		{
			_folder = Path.Combine(Path.GetTempPath(), "rentetia-feeds-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_folder);
			// Every SetUp deletes source 20 and inserts it again, while sections 20 and 21 are
			// added only when missing. The links give the feed file paths as absolute file URIs.
			TestData.Sql("DELETE FROM NewsSource WHERE Id = 20; INSERT INTO NewsSource VALUES (20, 'Local feeds');" +
				"INSERT INTO NewsSection VALUES (20, 'Rss', 20), (21, 'Atom', 21) ON CONFLICT DO NOTHING;" +
				"INSERT INTO NewsSourceSection VALUES (20, 20, @p0), (20, 21, @p1)",
				new Uri(Path.Combine(_folder, "rss.xml")).AbsoluteUri, new Uri(Path.Combine(_folder, "atom.xml")).AbsoluteUri);
		}

		private void Rss(params string[] guids)
		{
			// Each guid g becomes one item titled "Story g", with a link ending in g and a pubDate
			// one hour ago in the "r" format. So Rss("r1") yields the caption "Story r1".
			var items = string.Concat(guids.Select(g => "<item><title>Story " + g + "</title><link>http://news.example/" + g + "</link><guid>" + g +
				"</guid><description>About " + g + "</description><pubDate>" + DateTime.UtcNow.AddHours(-1).ToString("r") + "</pubDate></item>"));
			File.WriteAllText(Path.Combine(_folder, "rss.xml"), "<?xml version=\"1.0\"?><rss version=\"2.0\"><channel><title>Rss</title>" +
				"<link>http://news.example/</link><description>d</description>" + items + "</channel></rss>");
		}

		private void Atom(string title, DateTime updated, string extraRssEntry = "")
		{
			// Writes one entry with id urn:a1, updated at the given time and published an hour
			// earlier, both as "s" text with a Z added. extraRssEntry is pasted raw after it as
			// another entry.
			File.WriteAllText(Path.Combine(_folder, "atom.xml"), "<?xml version=\"1.0\"?><feed xmlns=\"http://www.w3.org/2005/Atom\"><title>Atom</title>" +
				"<id>urn:feed</id><updated>" + updated.ToString("s") + "Z</updated><entry><title>" + title + "</title><link href=\"http://news.example/a1\"/>" +
				"<id>urn:a1</id><updated>" + updated.ToString("s") + "Z</updated><published>" + updated.AddHours(-1).ToString("s") + "Z</published>" +
				"<summary>Atom entry</summary></entry>" + extraRssEntry + "</feed>");
		}

		private static string Sections(string guid)
		{
			// Joins the item's section ids in ascending order with commas, so an item in both
			// sections reads "20,21".
			return (string)TestData.Sql("SELECT string_agg(CAST(s.SectionId AS text), ',' ORDER BY s.SectionId) FROM NewsFeed f " +
				"JOIN NewsFeedSection s ON s.NewsId = f.Id WHERE f.SourceId = 20 AND f.Guid = @p0", guid);
		}

		[Test]
		public void CrawlStoresTheItemsOfRssAndAtomOnce()
		{
			Rss("r1", "r2");
			Atom("Atom one", DateTime.UtcNow.AddHours(-2));

			new RSSHelper().CrawlFeeds(Source);
			// The second crawl over unchanged files must add nothing, leaving three rows: two RSS
			// items and one Atom entry.
			new RSSHelper().CrawlFeeds(Source);

			Assert.AreEqual(3L, TestData.Sql("SELECT count(*) FROM NewsFeed WHERE SourceId = 20"));
			Assert.AreEqual("Story r1", TestData.Sql("SELECT Caption FROM NewsFeed WHERE SourceId = 20 AND Guid = 'r1'"));
			Assert.AreEqual("20", Sections("r2"));
			Assert.AreEqual("21", Sections("urn:a1"));
		}

		[Test]
		public void SectionThatCannotBeReadLeavesTheOthers()
		{
			// No rss.xml: that section fails.
			Atom("Atom one", DateTime.UtcNow.AddHours(-2));

			new RSSHelper().CrawlFeeds(Source);

			Assert.AreEqual("21", Sections("urn:a1"));
		}

		[Test]
		public void ItemWhoseDateMovedIsUpdated()
		{
			Rss("r1");
			var first = DateTime.UtcNow.AddHours(-3);
			Atom("Atom one", first);
			new RSSHelper().CrawlFeeds(Source);

			// The same id with a later updated time: the crawl must replace the caption in the
			// existing row rather than add a row.
			Atom("Atom one, corrected", first.AddHours(1));
			new RSSHelper().CrawlFeeds(Source);

			Assert.AreEqual("Atom one, corrected", TestData.Sql("SELECT Caption FROM NewsFeed WHERE SourceId = 20 AND Guid = 'urn:a1'"));
			Assert.AreEqual(1L, TestData.Sql("SELECT count(*) FROM NewsFeed WHERE SourceId = 20 AND Guid = 'urn:a1'"));
		}

		[Test]
		public void ItemInTwoSectionsIsLinkedToBoth()
		{
			Rss("shared");
			// The Atom section carries the same story under the same id, without dates.
			Atom("Atom one", DateTime.UtcNow.AddHours(-2), "<entry><title>Story shared</title><link href=\"http://news.example/shared\"/><id>shared</id><updated>" +
				DateTime.UtcNow.AddHours(-1).ToString("s") + "Z</updated></entry>");

			new RSSHelper().CrawlFeeds(Source);

			Assert.AreEqual("20,21", Sections("shared"));
		}

		[Test]
		public void OldFeedsAreDeletedUnlessMarkedToKeep()
		{
			// With a 7-day limit, the unmarked 30-day-old row is removed, while the DoNotDelete
			// row and the 1-day-old row stay.
			TestData.Sql("INSERT INTO NewsFeed (SourceId, Guid, DateUpdated, DoNotDelete) VALUES (20, 'old', @p0, 0), (20, 'kept', @p0, 1), (20, 'new', @p1, 0)",
				DateTime.UtcNow.AddDays(-30), DateTime.UtcNow.AddDays(-1));

			new NewsDao().DeleteOldFeeds(7);

			Assert.AreEqual("kept,new", TestData.Sql("SELECT string_agg(Guid, ',' ORDER BY Guid) FROM NewsFeed WHERE SourceId = 20"));
		}

		[Test]
		public void DeletingOldFeedsGivesItsConnectionBack()
		{
			const string connections = "SELECT count(*) FROM pg_stat_activity WHERE datname = 'portal'";
			var before = (long)TestData.Sql(connections);
			var dao = new NewsDao();
			// If each call left its connection open, thirty calls would add about thirty sessions.
			// Fewer than four extra sessions is accepted.
			for (int i = 0; i < 30; i++)
				dao.DeleteOldFeeds(7);

			Assert.Less((long)TestData.Sql(connections) - before, 4L);
		}
	}
}
