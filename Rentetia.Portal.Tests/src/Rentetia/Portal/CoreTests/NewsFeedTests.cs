/*
 * Declares an empty, non-public class that has no fixture attribute and no tests.
 */
using NUnit.Framework;


namespace Rentetia.Portal.Tests.Rentetia.Portal.CoreTests
{
	class NewsFeedTests
	{
	}
}
