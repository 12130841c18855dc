/*
 * Receives one uploaded picture over HTTP, saves it into a per-member folder under the upload
 * directory, and stores its bytes as that member's avatar through ISecurityDao. The member id
 * comes from the UserGuid request parameter; a missing id becomes "temp", which is written to disk
 * but never to the database. IsInsideFolder is also called by MembershipService to keep avatar
 * paths within the images folder. The reply is always plain text: "OK" on success, otherwise the
 * exception's full text.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using Rentetia.Portal.Core.DataInterfaces;
using Rentetia.Portal.Data;

namespace Rentetia.Portal.Services.Handlers
{
    
    public class UploadHandler : IHttpHandler
    {
        private readonly ISecurityDao _securityDao;
        private readonly IUtilityDao _utility;

        public UploadHandler()
        {
            _securityDao = new SecurityDao();
            _utility = new UtilityDao();
        }
        
        public void ProcessRequest(HttpContext context)
        {
            try
            {
                // Only the first posted file is used, and Path.GetFileName drops any directory
                // part sent with the name, e.g. C:\pics\me.png becomes me.png.
                var file = Path.GetFileName(context.Request.Files[0].FileName);
                var userGuid = context.Request.Params["UserGuid"];
                userGuid = userGuid == null ? "temp" : userGuid;

                var extension = Path.GetExtension(context.Request.Files[0].FileName).ToLower();
                // Only pictures are taken, as the avatar handler serves them.
                if (Array.IndexOf(new[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp" }, extension) < 0)
                    throw new ArgumentException("Invalid file type.");
                // A member's own avatar only: another member's id is refused.
                if (userGuid != "temp" && userGuid != string.Empty && !IsSignedInAs(context, userGuid))
                    throw new UnauthorizedAccessException("Only the signed-in member may change this avatar.");
                var uploadRoot = context.Server.MapPath("../upload");
                var tempFolder = uploadRoot + @"\" + userGuid;
                // The folder is checked after resolution, so an id such as ..\x, which would place
                // the folder beside the upload root, is refused.
                if (!IsInsideFolder(uploadRoot, tempFolder))
                    throw new ArgumentException("Invalid UserGuid.");
                var tempFilePath = tempFolder + @"\" + file;

                try
                {
                    // Earlier files in the folder are deleted before the new one is saved; each
                    // failed delete, and any failure while creating the folder, is ignored so the
                    // upload still proceeds.
                    if (Directory.Exists(tempFolder))
                    {
                        foreach (var temp in Directory.GetFiles(tempFolder))
                        {
                            try { File.Delete(temp); }
                            catch { }
                        }
                    }
                    else
                        Directory.CreateDirectory(tempFolder);
                }
                catch { }

                context.Request.Files[0].SaveAs(tempFilePath);
                SaveImageToDB(userGuid, ReadFully(context.Request.Files[0].InputStream));

                context.Response.ContentType = "text/plain";
                context.Response.Write("OK");
            }
            catch (Exception e)
            {
                // Errors still produce an ordinary text reply, so the client tells success apart
                // only by the exact body "OK".
                context.Response.ContentType = "text/plain";
                context.Response.Write(e.ToString());
            }
        }

        /// <summary>
        /// Copies the stream from its current position to its end in 16 KB chunks; e.g. 40 KB
        /// arrives as reads of 16, 16 and 8 KB, and then a read of 0 bytes ends the loop.
        /// </summary>
        public static byte[] ReadFully(Stream input)
        {
            var buffer = new byte[16 * 1024];
            using (var ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    ms.Write(buffer, 0, read);

                return ms.ToArray();
            }
        }

        public bool IsReusable
        {
            get { return false; }
        }

        internal static bool IsInsideFolder(string baseFolder, string path)
        {
            var root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsSignedInAs(HttpContext context, string userGuid)
        {
            // Returns true only for an authenticated request whose membership user's provider key
            // equals the given id. When signed in, an id that is not a Guid throws
            // FormatException, which ProcessRequest reports.
            if (context.User == null || !context.User.Identity.IsAuthenticated)
                return false;
            var member = Membership.GetUser(context.User.Identity.Name);
            return member != null && new Guid(member.ProviderUserKey.ToString()) == new Guid(userGuid);
        }

        void SaveImageToDB(string userGuid, byte[] avatar)
        {
            if (userGuid != "temp" && userGuid != string.Empty)
            {
                _securityDao.SaveAvatar(new Guid(userGuid), avatar);
            }
        }

    }
}
