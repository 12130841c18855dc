/*
 * Holds an AJAX reply as a response code, defaulting to Success, plus a string body.
 */
namespace Rentetia.Portal.Core
{
    public class AjaxResponse
    {
        private ResponseCode _response = ResponseCode.Success;
        public ResponseCode Response { get => _response; set => _response = value; }
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private string _body;
        public string Body { get => _body; set => _body = value; }
    }
}
