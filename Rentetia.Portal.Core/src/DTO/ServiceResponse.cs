namespace Rentetia.Portal.Core.DTO
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Every member carries DataMember, since JSON serializers that honour DataContract write
    /// only those.
    /// </summary>
    [DataContract]
    public class ServiceResponse
    {
        [DataMember]
        public bool IsSuccess = false;

        [DataMember]
        public object Payload = null;

        [DataMember]
        public string FriendlyErrorMessage = string.Empty;

        [DataMember]
        public string ErrorMessage = string.Empty;

        [DataMember]
        public string ErrorStackTrace = string.Empty;
    }
}
