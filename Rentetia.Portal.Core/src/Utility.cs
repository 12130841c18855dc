/*
 * Turns a caught exception into a failure ServiceResponse carrying a fixed user-facing message.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.Diagnostics;
    using System.Web;
    using Rentetia.Portal.Core.DataInterfaces;
    using System.Net.Mail;
    using System.Runtime.Serialization.Json;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using Rentetia.Portal.Core.DTO;
    using System.Data.Entity;

    public class Utility
    {
        public static ServiceResponse GetErrorResponse(Exception ex)
        {
            ServiceResponse response = new ServiceResponse();

            response.FriendlyErrorMessage = @"There has been an error in the application. Please bear with us while we endeavour to fix it.";
            response.IsSuccess = false;
            // Full exception text goes only to the trace listeners; ErrorMessage and
            // ErrorStackTrace stay empty, so callers see no exception detail. A null ex throws
            // here.
            Trace.TraceError(ex.ToString());
            return response;
        }
    }
}
