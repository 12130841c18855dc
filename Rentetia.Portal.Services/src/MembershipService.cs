/*
 * Provides member-facing operations: a password reminder by email, registration with a welcome
 * email, reading and saving a member's profile, and choosing an avatar from the site's images.
 * Each operation writes caching headers through ServiceBase.SetCache and returns a JSON-serialized
 * ServiceResponse; exceptions become the result of Utility.GetErrorResponse. The work goes to
 * three places: the membership provider captured at construction, ISecurityDao for personal
 * details and avatars, and IUtilityDao for settings and mail. GetUserDetails, SaveAvatarFromLayout
 * and SaveUserDetails first call CheckSignedInAs, which compares the member named by the
 * forms-authentication cookie with the requested id.
 */
using System;
using System.Collections;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web;
using System.Web.Hosting;
using System.Web.Security;
using Rentetia.Portal.Core;
using Rentetia.Portal.Core.DataInterfaces;
using Rentetia.Portal.Core.DTO;
using Rentetia.Portal.Data;
using Newtonsoft.Json;

namespace Rentetia.Portal.Services
{
    /// <summary>
    /// One instance serves all calls, one at a time, so the provider and DAOs are shared across
    /// requests.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class MembershipService : ServiceBase, IMembershipService
    {
        private readonly ISecurityDao _securityDao;
        private readonly IUtilityDao _utility;

        /// <summary>
        /// Holds the default membership provider as read when the instance is built.
        /// </summary>
        public MembershipProvider Provider { get; private set; }

        public MembershipService()
        {
            Provider = Membership.Provider;
            _securityDao = new SecurityDao();
            _utility = new UtilityDao();
        }

        public string SendPasswordViaEmail(string emailAddress)
        {
            var error = false;
            var response = new ServiceResponse();

            try
            {
                SetCache();

                var username = Provider.GetUserNameByEmail(emailAddress);

                // Both a null and an empty user name mean no member has this address. The same
                // message is used when the user cannot be loaded, and the error flag skips the
                // later steps so the caller gets IsSuccess false rather than an exception.
                if (username == null || username == string.Empty)
                {
                    response.Payload = "* Specified email does not exist.";
                    error = true;
                }

                MembershipUser user = null;
                if (!error)
                {
                    user = Provider.GetUser(username, false);

                    if (user == null)
                    {
                        response.Payload = "* Specified email does not exist.";
                        error = true;
                    }
                }

                if (!error)
                {
                    var personalDetails = _securityDao.GetPersonalInfo(new Guid(user.ProviderUserKey.ToString()));

                    // Format slots: {0} is a <br/> break, {1} the full name, {2} the password, {3}
                    // the ApplicationName setting, {4} the ApplicationUrl setting used for the
                    // login link, and {5} the user name.
                    var message = "Dear {1}{0}{0}You requested that your password be emailed to you. {0}{0}\r\n" +
                                  "Your user id is: {5}{0}\r\n" +
                                  "Your password is: {2}{0}{0}\r\n" +
                                  "If you did not initiate this action, then please ignore this email.{0} \r\n" +
                                  "You can login at <a href={4}/Account/Login>{4}</a>{0}{0}\r\n" +
                                  "With Regards {0}{3} Support Team";

                    // ApplicationName is read through UtilityDao.Instance, while the other
                    // settings come from _utility.
                    var body = string.Format(message,
                                 "<br/>",
                                 personalDetails.Firstname + " " + personalDetails.Lastname,
                                 user.GetPassword(),
                                 UtilityDao.Instance.GetConfig(Constants.APPLICATION, "ApplicationName"),
                                 _utility.GetConfig(Constants.APPLICATION, "ApplicationUrl"),
                                 user.UserName
                                );

                    // The subject is the ApplicationUrl setting followed by "Password Retrieval".
                    var subject = string.Format("{0} Password Retrieval", _utility.GetConfig(Constants.APPLICATION, "ApplicationUrl"));

                    _utility.SendEmail(
                        Constants.APPLICATION, true,
                        _utility.GetConfig(Constants.APPLICATION, "NoReplyEmail"),
                        emailAddress, string.Empty, string.Empty,
                        subject,
                        body
                        );

                    response.IsSuccess = true;
                    response.Payload = "Your password has been sent to your email address!";
                }
                else
                {
                    response.IsSuccess = false;
                }
            }
            catch (Exception x)
            {
                response = Utility.GetErrorResponse(x);
            }

            return JsonConvert.SerializeObject(response);
        }

        public string GetUserDetails(string userGuidAsString)
        {
            var response = new ServiceResponse();

            try
            {
                SetCache();

                var userGuid = new Guid(userGuidAsString);
                // The check runs before any lookup, so a request for another member's id ends in
                // UnauthorizedAccessException and an error response without reading any data.
                CheckSignedInAs(userGuid);
                // Passing true asks the provider to treat the member as online, which updates the
                // last-activity time reported below.
                var user = Provider.GetUser(userGuid, true);
                var details = _securityDao.GetPersonalInfo(user == null ? Guid.Empty : new Guid(user.ProviderUserKey.ToString()));
                var emailPref = _securityDao.GetEmailPref(user == null ? Guid.Empty : new Guid(user.ProviderUserKey.ToString()));

                // Dates are turned into text with the pattern dd MMM yyyy hh:mm:ss tt, a 12-hour
                // clock with an AM/PM marker under the current culture; the lockout date keeps
                // only the day, month and year.
                var membershipInfo = new
                {
                    Id = userGuid.ToString(),
                    Username = user.UserName,
                    IsLocked = user.IsLockedOut,
                    LastActivityDate = user.LastActivityDate.ToString("dd MMM yyyy hh:mm:ss tt"),
                    Email = user.Email,
                    LastLockoutDate = user.LastLockoutDate.ToString("dd MMM yyyy"),
                    DateCreated = user.CreationDate.ToString("dd MMM yyyy hh:mm:ss tt")
                };

                // A missing date of birth or postcode becomes an empty string, so these JSON
                // fields always hold text.
                var detailsInfo = new
                {
                    Id = details.UserId,
                    Firstname = details.Firstname,
                    Lastname = details.Lastname,
                    Country = details.Country,
                    Nickname = details.Nickname,
                    DateCreated = details.DateCreated.ToString("dd MMM yyyy hh:mm:ss tt"),
                    DateOfBirth = details.DateOfBirth.HasValue ? details.DateOfBirth.Value.ToString("dd MMM yyyy hh:mm:ss tt") : string.Empty,
                    Postcode = details.Postcode.HasValue ? details.Postcode.Value.ToString() : string.Empty,
                    State = details.State,
                    Mobile = details.Mobile,
                    Phone = details.Phone,
                    Comment = details.Comment,
                    Avatar = details.Avatar,
                    Sex = details.Sex
                };

                var mailPref = new
                {
                    Advertising = emailPref.AcceptAdvertisingEmail,
                    Community = emailPref.AcceptCommunityEmail
                };

                // Json.NET serializes the three anonymous objects under the names MembershipInfo,
                // PersonalInfo and MailPref.
                var payload = new { MembershipInfo = membershipInfo, PersonalInfo = detailsInfo, MailPref = mailPref };

                response.IsSuccess = true;
                response.Payload = payload;

            }
            catch (Exception x)
            {
                response = Utility.GetErrorResponse(x);
            }

            return JsonConvert.SerializeObject(response);
        }

        public string SaveAvatarFromLayout(string userGuid, string layout)
        {
            var response = new ServiceResponse();

            try
            {
                SetCache();

                var userGuidFinal = new Guid(userGuid);
                CheckSignedInAs(userGuidFinal);

                // Keeps the layout text from the first "/images" onward, matched ignoring case;
                // e.g. "../skin/IMAGES/a.png" becomes "/IMAGES/a.png". Without "/images" IndexOf
                // returns -1, Substring throws, and the catch reports the error.
                layout = layout.Substring(layout.IndexOf("/images", StringComparison.CurrentCultureIgnoreCase), layout.Length - layout.IndexOf("/images", StringComparison.CurrentCultureIgnoreCase));

                // Mono runs WCF operations without an HttpContext, which HostingEnvironment.MapPath needs.
                layout = System.IO.Path.Combine(HostingEnvironment.ApplicationPhysicalPath, layout.TrimStart('/'));
                // Only a picture of the images folder can become an avatar.
                if (!Handlers.UploadHandler.IsInsideFolder(System.IO.Path.Combine(HostingEnvironment.ApplicationPhysicalPath, "images"), layout))
                    throw new ArgumentException("Invalid layout.");

                // This read happens only after IsInsideFolder confirms that the resolved path lies
                // within the application's images folder; e.g. /images/../web.config resolves
                // outside it and is refused.
                var layoutImage = System.IO.File.ReadAllBytes(layout);

                _securityDao.SaveAvatar(userGuidFinal, layoutImage);

                response.IsSuccess = true;
            }
            catch (Exception x)
            {
                response = Utility.GetErrorResponse(x);
            }

            return JsonConvert.SerializeObject(response);
        }

        /// <summary>
        /// Throws unless the request is signed in as the member with this id.
        /// </summary>
        private void CheckSignedInAs(Guid userId)
        {
            // SignedInUserName reads the forms-authentication cookie from the raw request headers;
            // a missing cookie or an expired ticket gives null, and so a refusal.
            var userName = SignedInUserName();
            var member = userName == null ? null : Provider.GetUser(userName, false);
            // The provider key is parsed and compared as a Guid, so letter case in its text does
            // not matter.
            if (member == null || new Guid(member.ProviderUserKey.ToString()) != userId)
                throw new UnauthorizedAccessException("Only the signed-in member may read or change these details.");
        }

        private string CreateEmail(string firstName, string lastName, string username, string activationGuid, string userId, string password)
        {
            // Fills the WelcomeEmail template: {0} newline, {1} first name, {2} last name, {3}
            // user name, {4} password, {5} user id, {6} activation id, and {7} and {8} both the
            // ApplicationName setting.
            var body = _utility.GetFromEmailTemplate("WelcomeEmail");

            var message = string.Format(body, Environment.NewLine, firstName, lastName, username, password, userId, activationGuid,
                _utility.GetConfig(Constants.APPLICATION, "ApplicationName"),
                _utility.GetConfig(Constants.APPLICATION, "ApplicationName")
                );

            return message;
        }

        public string RegisterUser(User user)
        {
            var response = new ServiceResponse();

            try
            {
                var messages = new ArrayList();


                SetCache();

                // Maps known creation failures to messages; any other status falls back to its
                // enum name through ??, because a missing Hashtable key gives null, e.g.
                // ProviderError gives "ProviderError".
                var createStatusMessages = new Hashtable();
                createStatusMessages.Add(MembershipCreateStatus.DuplicateEmail, "Duplicate email address was provided.");
                createStatusMessages.Add(MembershipCreateStatus.DuplicateUserName, "Duplicate user name was provided.");
                createStatusMessages.Add(MembershipCreateStatus.InvalidEmail, "Invalid email address was provided.");
                createStatusMessages.Add(MembershipCreateStatus.InvalidPassword, "Invalid password was provided.");
                createStatusMessages.Add(MembershipCreateStatus.InvalidUserName, "Invalid username was provded.");

                var activationGuid = Guid.NewGuid().ToString();

                MembershipCreateStatus createStatus;
                // The account is created unapproved (false), with no password question or answer
                // and a null provider key, which leaves the key to the provider.
                var newUser = Provider.CreateUser(
                    user.basicInfo.Username,
                    user.basicInfo.Password,
                    user.basicInfo.Email,
                    null,
                    null,
                    false,
                    null,
                    out createStatus);

                // A rejected creation is reported as IsSuccess false with a one-item list of
                // Message objects, not as an exception.
                if (createStatus != MembershipCreateStatus.Success)
                {
                    messages.Add(new { Message = createStatusMessages[createStatus] ?? createStatus.ToString() });
                    response.Payload = messages;
                    response.IsSuccess = false;
                }
                else
                {
                    // The activation id generated above is stored with the personal details and is
                    // also placed in the welcome email.
                    _securityDao.CreatePersonalInfo(
                        new Guid(newUser.ProviderUserKey.ToString()),
                        user.basicInfo.Firstname,
                        user.basicInfo.Lastname,
                        user.personalInfo.Nickname,
                        user.personalInfo.FormattedDateOfBirth,
                        user.personalInfo.Sex,
                        user.personalInfo.Mobile,
                        user.personalInfo.Phone,
                        user.personalInfo.Country,
                        user.personalInfo.State,
                        user.personalInfo.FormattedPostcode,
                        activationGuid,
                        user.mailSettings.AcceptCommunityEmail,
                        user.mailSettings.AcceptAdvertisingEmail);


                    var body = CreateEmail(
                        user.basicInfo.Firstname,
                        user.basicInfo.Lastname,
                        user.basicInfo.Username,
                        activationGuid,
                        newUser.ProviderUserKey.ToString(),
                        user.basicInfo.Password);

                    // The welcome email carries the password as entered. If sending throws, the
                    // member and personal records already written stay in place, and the catch
                    // returns an error response.
                    _utility.SendEmail(
                       Constants.APPLICATION, 
                       true,
                       _utility.GetConfig(Constants.APPLICATION, "NoReplyEmail"),
                       user.basicInfo.Email,
                       string.Empty,
                       string.Empty,
                       string.Format("{0} Account Confirmation", _utility.GetConfig(Constants.APPLICATION, "ApplicationUrl")),
                       body
                       );

                    response.IsSuccess = true;
                }

            }
            catch (Exception x)
            {
                response = Utility.GetErrorResponse(x);
            }

            return JsonConvert.SerializeObject(response);
        }

        public string SaveUserDetails(User user)
        {
            var response = new ServiceResponse();

            try
            {
                SetCache();
                // The id inside the submitted user object must match the signed-in member, or
                // nothing is written.
                CheckSignedInAs(new Guid(user.basicInfo.Id));

                // An existing member's details go through the same DAO call used at registration,
                // with the member's Comment in the position where registration passes the
                // activation id.
                _securityDao.CreatePersonalInfo(
                    new Guid(user.basicInfo.Id),
                    user.basicInfo.Firstname,
                    user.basicInfo.Lastname,
                    user.personalInfo.Nickname,
                    user.personalInfo.FormattedDateOfBirth,
                    user.personalInfo.Sex,
                    user.personalInfo.Mobile,
                    user.personalInfo.Phone,
                    user.personalInfo.Country,
                    user.personalInfo.State,
                    user.personalInfo.FormattedPostcode,
                    user.personalInfo.Comment,
                    user.mailSettings.AcceptCommunityEmail,
                    user.mailSettings.AcceptAdvertisingEmail);

                response.IsSuccess = true;
            }
            catch (Exception x)
            {
                response = Utility.GetErrorResponse(x);
            }

            return JsonConvert.SerializeObject(response);
        }
    }
}
