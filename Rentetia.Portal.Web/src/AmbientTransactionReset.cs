using System;
using System.Collections.ObjectModel;
using System.Net;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Transactions;

namespace Rentetia.Portal.Web
{
    /// <summary>
    /// Starts every service operation with no ambient transaction. Mono's thread pool threads can
    /// carry an aborted Transaction.Current over from an earlier request, and the DAOs'
    /// TransactionScope then fails. Registered in Web.config as the service behavior "portal".
    /// It also answers a request that fails outside an operation (one that cannot be read) with
    /// status 400 and the error's message: Mono's WCF cannot write its own fault through
    /// webHttpBinding, and the exception would end the host.
    /// </summary>
    public class AmbientTransactionReset : BehaviorExtensionElement, IServiceBehavior, ICallContextInitializer, IErrorHandler
    {
        public override Type BehaviorType { get { return typeof(AmbientTransactionReset); } }

        protected override object CreateBehavior() { return new AmbientTransactionReset(); }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcher channel in serviceHostBase.ChannelDispatchers)
            {
                channel.ErrorHandlers.Add(this);
                foreach (var endpoint in channel.Endpoints)
                    foreach (var operation in endpoint.DispatchRuntime.Operations)
                        operation.CallContextInitializers.Add(this);
            }
        }

        public object BeforeInvoke(InstanceContext instanceContext, IClientChannel channel, Message message)
        {
            Transaction.Current = null;
            return null;
        }

        public void AfterInvoke(object correlationState) { }

        public bool HandleError(Exception error) { return false; }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            fault = Message.CreateMessage(version, null, error.Message, new DataContractJsonSerializer(typeof(string)));
            fault.Properties.Add(WebBodyFormatMessageProperty.Name, new WebBodyFormatMessageProperty(WebContentFormat.Json));
            var response = new HttpResponseMessageProperty { StatusCode = HttpStatusCode.BadRequest };
            response.Headers[HttpResponseHeader.ContentType] = "application/json";
            fault.Properties.Add(HttpResponseMessageProperty.Name, response);
        }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase,
            Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters) { }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase) { }
    }
}
