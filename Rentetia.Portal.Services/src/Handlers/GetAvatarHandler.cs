/*
 * Serves images over HTTP: either the requested file itself or a user's avatar, optionally scaled.
 * ProcessRequest reads height, width and userid from the request parameters into fields, then
 * takes one of three paths: re-encode the physical file through getResizedImage, stream the file
 * unchanged, or load the user's stored avatar or a default picture through getResizedImageFromDb.
 * Both resize helpers use the same scaling rule: width wins over height, and the aspect ratio is
 * kept. getContentType and getImageFormat map the request path's extension to a MIME type and an
 * encoder.
 */
using System;
using System.Linq;
using System.Web;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web.Security;
using Rentetia.Portal.Data;
using Rentetia.Portal.Core.DataInterfaces;

namespace Rentetia.Portal.Services.Handlers
{
    public class GetAvatarHandler : IHttpHandler
    {

        /// <summary>
        /// Supplies the personal record whose Avatar bytes and Sex field drive
        /// getResizedImageFromDb.
        /// </summary>
        readonly ISecurityDao _securityDao;

        /// <summary>
        /// Get the active membership provider
        /// </summary>
        public MembershipProvider Provider { get; private set; }

        /// <summary>
        /// Per-request values filled in by ProcessRequest; 0 means no size was given.
        /// </summary>
        private int Width = 0;
        private int Height = 0;
        private string UserId = string.Empty;

        public GetAvatarHandler()
        {
            Provider = Membership.Provider;
            _securityDao = new SecurityDao();
        }
        public void ProcessRequest(HttpContext context)
        {
            //Before we do anything, we check to see if the height and width have been specified
            if (context.Request.Params["height"] != null)
            {
                try
                {
                    // Non-numeric or out-of-range text makes int.Parse throw, and the catch falls
                    // back to 0, the same as leaving the parameter out.
                    Height = int.Parse(context.Request.Params["height"]);
                }
                catch
                {
                    Height = 0;
                }
            }
            if (context.Request.Params["width"] != null)
            {
                try
                {
                    Width = int.Parse(context.Request.Params["width"]);
                }
                catch
                {
                    Width = 0;
                }
            }

            if (context.Request.Params["userid"] != null)
            {
                try
                {
                    UserId = context.Request.Params["userid"];
                }
                catch
                {
                    UserId = string.Empty;
                   
                }
            }

            //Without a user id, the requested file is resized
            if (Width >= 0 && Height >= 0 && UserId == string.Empty)
            {
                // This test also accepts 0, so a request with no size and no userid comes here too
                // and is re-encoded at ratio 1 rather than streamed.
                context.Response.Clear();
                context.Response.ContentType = getContentType(context.Request.PhysicalPath);
                byte[] theImage = getResizedImage(context.Request.PhysicalPath, Width, Height);
                context.Response.OutputStream.Write(theImage, 0, theImage.Length);
                context.Response.End();
            }

            //Without a size or a user id, the file is loaded normally
            else if (Width <= 0 && Height <= 0 && UserId == string.Empty)
            {
                // Reached only when at least one of width or height is negative and neither is
                // positive, because the branch above takes every non-negative pair.
                context.Response.Clear();
                context.Response.ContentType = getContentType(context.Request.PhysicalPath);
                context.Response.WriteFile(context.Request.PhysicalPath);
                context.Response.End();
            }

            else
            {
                context.Response.Clear();
                context.Response.ContentType = getContentType(context.Request.PhysicalPath);
                // Any request carrying a userid lands here, whatever the size. new Guid throws
                // FormatException for text that is not a GUID, and nothing here catches it. The
                // content type still comes from the request path, while getResizedImageFromDb
                // always encodes JPEG.
                byte[] theImage = getResizedImageFromDb(new Guid(UserId), Width, Height);
                context.Response.OutputStream.Write(theImage, 0, theImage.Length);
                context.Response.End();
            }
        }

        public bool IsReusable
        {
            get
            {
                // false makes ASP.NET create a new handler for each request, so the fields above
                // never carry values over from an earlier request.
                return false;
            }
        }

        private byte[] getResizedImageFromDb(Guid userId, int width, int height)
        {
            MemoryStream mem = null;

            var personalinfo = _securityDao.GetPersonalInfo(userId);

            // With no stored avatar a bundled default picture is used: the male one only when Sex
            // is exactly "M", and the female one for every other value, including null.
            if (personalinfo.Avatar == null)
            {
                if (personalinfo.Sex == "M")
                {
                    mem = new MemoryStream(File.ReadAllBytes(HttpContext.Current.Server.MapPath("~/images/PersonMale.png")));
                }
                else
                {
                    mem = new MemoryStream(File.ReadAllBytes(HttpContext.Current.Server.MapPath("~/images/PersonFemale.png")));
                }


            }
            else {
                mem = new MemoryStream(personalinfo.Avatar);
            }

            // GDI+ needs the source stream to stay open while the Bitmap is alive, so the stream
            // mem holds at this point must stay readable until this block ends.
            using (Bitmap img = new Bitmap(mem))
            {
                double imageHeight = img.Height;
                double imageWidth = img.Width;
                double ratio = 1;
                // Width takes precedence. With width=100 on a 400x300 image, ratio = 100/400.0 =
                // 0.25, which gives 100x75. Height is used only when width is 0 or less, and when
                // neither is positive the ratio stays 1 and the original size is kept. The
                // division is done in double because imageWidth is a double.
                if (width > 0)
                {
                    ratio = width / imageWidth;
                }
                else if (height > 0)
                {
                    ratio = height / imageHeight;
                }

                //This object keeps the resized image in memory
                mem = new MemoryStream();
                //Here we actually resize our image
                using (Bitmap resizedImg = new Bitmap((int)(imageWidth * ratio), (int)(imageHeight * ratio)))
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(resizedImg))
                {
                    // A new Bitmap starts fully transparent, so filling it with white first makes
                    // transparent areas of the source come out white instead of black in the saved
                    // JPEG.
                    g.Clear(System.Drawing.Color.White);
                    g.DrawImage(img, new Rectangle(0, 0, (int)(ratio * imageWidth), (int)(ratio * imageHeight)),
                        new Rectangle(0, 0, (int)imageWidth, (int)imageHeight), System.Drawing.GraphicsUnit.Pixel);

                    //save the newly resized image to memory and return it as a byte array
                    resizedImg.Save(mem, ImageFormat.Jpeg);
                    return mem.ToArray();
                }
            }
        }

        /// <summary>
        /// Uses the same scaling rule as getResizedImageFromDb, but reads the image from disk at
        /// path and saves it in the format its extension implies, so a .png stays a PNG. A missing
        /// or non-image file makes the Bitmap constructor throw, and this handler does not catch
        /// that.
        /// </summary>
        private byte[] getResizedImage(string path, int width, int height)
        {
            //Get a bitmap representation of the requested image
            using (Bitmap img = new Bitmap(path))
            {
                double imageHeight = img.Height;
                double imageWidth = img.Width;
                double ratio = 1;
                if (width > 0)
                {
                    ratio = width / imageWidth;
                }
                else if (height > 0)
                {
                    ratio = height / imageHeight;
                }

                //This object keeps the resized image in memory
                using (MemoryStream mem = new MemoryStream())
                {
                    //Here we actually resize our image
                    using (Bitmap resizedImg = new Bitmap((int)(imageWidth * ratio), (int)(imageHeight * ratio)))
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(resizedImg))
                    {
                        g.Clear(System.Drawing.Color.White);
                        g.DrawImage(img, new Rectangle(0, 0, (int)(ratio * imageWidth), (int)(ratio * imageHeight)),
                            new Rectangle(0, 0, (int)imageWidth, (int)imageHeight), System.Drawing.GraphicsUnit.Pixel);

                        //save the newly resized image to memory and return it as a byte array
                        resizedImg.Save(mem, getImageFormat(path));
                        return mem.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// The match is exact and case-sensitive, so ".JPG" or ".jpeg" fall through to an empty
        /// string, which then becomes the response content type.
        /// </summary>
        private string getContentType(string path)
        {
            switch (Path.GetExtension(path))
            {
                case ".bmp":
                    return "Image/bmp";
                case ".gif":
                    return "Image/gif";
                case ".jpg":
                    return "Image/jpeg";
                case ".png":
                    return "Image/png";
                default:
                    break;
            }
            return "";
        }

        /// <summary>
        /// Uses the same extension list as getContentType; any other extension, upper-case ones
        /// included, is encoded as JPEG.
        /// </summary>
        private ImageFormat getImageFormat(string path)
        {
            switch (Path.GetExtension(path))
            {
                case ".bmp":
                    return ImageFormat.Bmp;
                case ".gif":
                    return ImageFormat.Gif;
                case ".jpg":
                    return ImageFormat.Jpeg;
                case ".png":
                    return ImageFormat.Png;
                default:
                    break;
            }
            return ImageFormat.Jpeg;
        }
    }
}
