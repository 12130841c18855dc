/*
 * Runs NewsDao.SearchNewsFeeds against the real data store over a fixed date window, without any
 * assertions.
 */
using System;
using NUnit.Framework;
using Rentetia.Portal.Core;
using Rentetia.Portal.Core.DataInterfaces;
using Rentetia.Portal.Data;

namespace Rentetia.Portal.Tests.Rentetia.Portal.DataTests
{
	[TestFixture]
	public class NewsDaoTests
	{
		private INewsDao _dao;

		[SetUp]
		public void Setup()
		{
			 _dao = new NewsDao();
		}

		[Test]
		public void CanSearch()
		{
			
			int pageCount;

			var dateFrom = new DateTime(2008, 10, 12);
			var dateTo = new DateTime(2008, 10, 15);
			
			// The window runs from 12 to 15 October 2008; the test passes if both searches return
			// without throwing, and pageCount is written on each call.
			var resultSet = _dao.SearchNewsFeeds(null, 1, 10, null, 1, dateFrom, dateTo, NewsSortBy.weight, out pageCount);
			// Without a source filter, as the procedure allows.
			_dao.SearchNewsFeeds(null, null, 10, null, 1, dateFrom, dateTo, NewsSortBy.weight, out pageCount);

		}

	}
}
