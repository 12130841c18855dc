using System;
using System.Collections.ObjectModel;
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
    /// </summary>
    public class AmbientTransactionReset : BehaviorExtensionElement, IServiceBehavior, ICallContextInitializer
    {
        public override Type BehaviorType { get { return typeof(AmbientTransactionReset); } }

        protected override object CreateBehavior() { return new AmbientTransactionReset(); }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcher channel in serviceHostBase.ChannelDispatchers)
                foreach (var endpoint in channel.Endpoints)
                    foreach (var operation in endpoint.DispatchRuntime.Operations)
                        operation.CallContextInitializers.Add(this);
        }

        public object BeforeInvoke(InstanceContext instanceContext, IClientChannel channel, Message message)
        {
            Transaction.Current = null;
            return null;
        }

        public void AfterInvoke(object correlationState) { }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase,
            Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters) { }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase) { }
    }
}
