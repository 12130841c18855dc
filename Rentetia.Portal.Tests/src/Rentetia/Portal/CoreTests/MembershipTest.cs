/*
 * Fetches the user "jane" from the configured membership provider, loads her personal info through
 * SecurityDao, reads a JPEG from disk and re-encodes it, then saves the bytes as her avatar. It
 * needs both a live membership store and the image file to be present.
 */
using System.Web.Security;
using Rentetia.Portal.Core.DataInterfaces;
using Rentetia.Portal.Data;
using NUnit.Framework;


namespace Rentetia.Portal.Tests.Rentetia.Portal.CoreTests
{
	[TestFixture]
	public class MembershipTest
	{
		public MembershipProvider Provider { get; private set; }
		private readonly ISecurityDao _securityDao;

		public MembershipTest()
		{
			Provider = Membership.Provider;
			_securityDao = new SecurityDao();
		}
		[SetUp]
		public void SetUp()
		{
		}

		[Test]
		public void InsertAvatar()
		{
			//get test user
			var user = Provider.GetUser("jane", true);
			Assert.IsNotNull(user, "The membership store has no user named jane.");
			// The provider key is turned into a string and parsed back as a Guid, so it must print
			// in Guid form.
			var personalInfo = _securityDao.GetPersonalInfo(user == null ? new System.Guid() : new System.Guid(user.ProviderUserKey.ToString()));

			//load avatar in byte array
			using (var objBmp = new System.Drawing.Bitmap(System.IO.Path.Combine("..", "..", "images", "Jane.jpg")))
			{
				var oStream = new System.IO.MemoryStream();
				// Saving to a MemoryStream re-encodes the bitmap as JPEG, and ToArray copies out
				// every written byte regardless of the stream position.
				objBmp.Save(oStream, System.Drawing.Imaging.ImageFormat.Jpeg);
				personalInfo.Avatar = oStream.ToArray();
			}
			_securityDao.SaveAvatar(new System.Guid(user.ProviderUserKey.ToString()), personalInfo.Avatar);
		}
	}
}
