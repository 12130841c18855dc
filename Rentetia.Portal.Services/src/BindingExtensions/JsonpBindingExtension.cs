/*
 * Registers a configuration element so a WCF binding declared in config can include the JSONP
 * binding element; both members name or build that same element type.
 */
using System;
using System.ServiceModel.Configuration;
using System.ServiceModel.Channels;

namespace Rentetia.Portal.Services.BindingExtensions
{
    public class JsonpBindingExtension : BindingElementExtensionElement
    {

        //ensure the binding is created properly
        public override Type BindingElementType
        {
            get { return typeof(JSONPBindingElement); }
        }

        protected override BindingElement CreateBindingElement()
        {
            return new JSONPBindingElement();
        }
    }
}
