/*
 * Wraps a service result: IsSuccess starts false, Payload null and the three error strings empty,
 * so an untouched response reads as a failure.
 */
using System.Runtime.Serialization;

namespace Rentetia.Portal.Core.Service
{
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
