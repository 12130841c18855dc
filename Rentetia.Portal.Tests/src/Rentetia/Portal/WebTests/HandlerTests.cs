/*
 * Calls the image handler and the upload handler of the running web application through
 * WebClientHelper. Image fetches a path, requires an Image/ content type, and decodes the body
 * into a Bitmap so the tests can compare sizes and formats. NewMember creates a member with
 * personal details but no avatar, so each avatar test starts from its own fresh row. The tests
 * cover resizing a stock image, serving a stored avatar, falling back to a placeholder, and
 * uploading a picture.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Web.Security;
using NUnit.Framework;
using Rentetia.Portal.Data;

namespace Rentetia.Portal.Tests.Rentetia.Portal.WebTests
{
	/// <summary>
	/// The image and upload handlers of the running web application.
	/// </summary>
	[TestFixture]
	public class HandlerTests
	{
		private readonly WebClientHelper _web = new WebClientHelper();

		private Bitmap Image(string path)
		{
			using (var response = _web.Send(path))
			{
				StringAssert.StartsWith("Image/", response.ContentType);
				var bytes = new MemoryStream();
				response.GetResponseStream().CopyTo(bytes);
				// The bytes are copied into a second stream because a Bitmap needs its stream for
				// as long as it lives, and the response stream closes when the using block ends.
				return new Bitmap(new MemoryStream(bytes.ToArray()));
			}
		}

		private static Guid NewMember(string sex)
		{
			// Eight hex characters of a GUID keep the user name and email unique across runs.
			var name = "pic" + Guid.NewGuid().ToString("N").Substring(0, 8);
			var id = (Guid)Membership.CreateUser(name, "pic-secret", name + "@rentetia.example").ProviderUserKey;
			new SecurityDao().CreatePersonalInfo(id, "Pic", "Ture", null, null, sex, null, null, null, null, null, null, false, false);
			return id;
		}

		[Test]
		public void RequestedImageComesBackResized()
		{
			Assert.AreEqual(new Size(48, 48), Image("/images/PersonMale.png?width=48").Size);
		}

		[Test]
		public void MemberAvatarComesFromTheDatabase()
		{
			var id = NewMember("F");
			using (var avatar = new Bitmap(40, 20))
			using (var png = new MemoryStream())
			{
				avatar.Save(png, System.Drawing.Imaging.ImageFormat.Png);
				new SecurityDao().SaveAvatar(id, png.ToArray());
			}
			// The stored avatar is 40 by 20. With width=20 it is scaled to 20 by 10, keeping the
			// ratio; without width it comes back at its stored size.
			Assert.AreEqual(new Size(20, 10), Image("/images/PersonMale.png?width=20&userid=" + id).Size);
			Assert.AreEqual(new Size(40, 20), Image("/images/PersonMale.png?userid=" + id).Size);
		}

		[Test]
		public void MemberWithoutAvatarGetsThePlaceholder()
		{
			// Only the database branch answers JPEG, whatever the extension of the path.
			var placeholder = Image("/images/PersonFemale.png?width=30&userid=" + NewMember("M"));
			Assert.AreEqual(new Size(30, 30), placeholder.Size);
			Assert.AreEqual(ImageFormat.Jpeg, placeholder.RawFormat);
		}

		[Test]
		public void UploadedPictureLandsInTheMembersRow()
		{
			var id = NewMember("F");
			var picture = File.ReadAllBytes("../../images/Jane.jpg");
			Func<string, string> upload = fileName =>
			{
				// Builds the multipart body by hand: a part header naming the file, the raw
				// picture bytes, then the closing boundary. This lets each call vary the file name
				// and its extension.
				var boundary = "----portal" + Guid.NewGuid().ToString("N");
				var body = new MemoryStream();
				var head = Encoding.ASCII.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\"" + fileName + "\"\r\n" +
					"Content-Type: image/jpeg\r\n\r\n");
				body.Write(head, 0, head.Length);
				body.Write(picture, 0, picture.Length);
				var tail = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
				body.Write(tail, 0, tail.Length);
				using (var response = _web.Send("/Handlers/Upload.axd?UserGuid=" + id, "POST", "multipart/form-data; boundary=" + boundary, body.ToArray()))
					return new StreamReader(response.GetResponseStream()).ReadToEnd();
			};

			// Only the member, signed in, may change the avatar, and only with a picture.
			StringAssert.Contains("Only the signed-in member", upload("me.jpg"));
			// Signing in as the new member lets the remaining uploads get past the sign-in check,
			// so the file-type check can be reached.
			_web.LogOn(Membership.GetUser(id).UserName, "pic-secret");
			StringAssert.Contains("Invalid file type.", upload("me.aspx"));
			Assert.AreEqual("OK", upload("me.jpg"));
			Assert.AreEqual(picture, TestData.Sql("SELECT Avatar FROM aspnet_UserPersonalInfo WHERE UserId = @p0", id));
		}
	}
}
