namespace Rentetia.Portal.Core.DTO
{
    using System.Runtime.Serialization;

    /// <summary>
    /// No member carries DataMember, so a DataContract serializer writes none of these fields.
    /// </summary>
    [DataContract]
    public class ServiceResponse
    {
        public bool IsSuccess = false;

        public object Payload = null;

        public string FriendlyErrorMessage = string.Empty;

        public string ErrorMessage = string.Empty;

        public string ErrorStackTrace = string.Empty;
    }
}
