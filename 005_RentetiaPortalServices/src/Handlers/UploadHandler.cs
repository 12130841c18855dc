using System;
using System.IO;
using System.Web;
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
                var file = Path.GetFileName(context.Request.Files[0].FileName);
                var userGuid = context.Request.Params["UserGuid"];
                userGuid = userGuid == null ? "temp" : userGuid;

                var extension = Path.GetExtension(context.Request.Files[0].FileName.ToString()).ToLower();
                var uploadRoot = context.Server.MapPath("../upload");
                var tempFolder = uploadRoot + @"\" + userGuid;
                if (!IsInsideFolder(uploadRoot, tempFolder))
                    throw new ArgumentException("Invalid UserGuid.");
                var tempFilePath = tempFolder + @"\" + file;

                try
                {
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
                context.Response.ContentType = "text/plain";
                context.Response.Write(e.ToString());
            }
        }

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

        private static bool IsInsideFolder(string baseFolder, string path)
        {
            var root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        void SaveImageToDB(string userGuid, byte[] avatar)
        {
            if (userGuid != "temp" && userGuid != string.Empty)
            {
                var userGuidFinal = new Guid(userGuid);
                _securityDao.SaveAvatar(userGuidFinal, avatar);
            }
        }

    }
}
