using System;
using System.Collections.Generic;
using System.ServiceModel.Description;
using System.ServiceModel.Web;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure
{
    /// <summary>
    /// Service host of the REST services; endpoints and behaviors are added by the server's host factory.
    /// </summary>
    public class IaWebServiceHost : WebServiceHost
    {
        public IaWebServiceHost(Type serviceType, params Uri[] baseAddresses) : base(serviceType, baseAddresses)
        {
        }

        /// <summary>Serializer behaviors added here for Mono, taken off again when the host opens.</summary>
        private readonly List<OperationDescription> m_MonoSerializerBehaviors = new List<OperationDescription>();

        /// <summary>
        /// Every operation gets the data contract serializer behavior WCF gives it on .NET (Mono's contract
        /// loader leaves it out); the host factory sets its graph limit.
        /// </summary>
        protected override ServiceDescription CreateDescription(out IDictionary<string, ContractDescription> implementedContracts)
        {
            ServiceDescription description = base.CreateDescription(out implementedContracts);
            foreach (ContractDescription contract in implementedContracts.Values)
            {
                foreach (OperationDescription operation in contract.Operations)
                {
                    if (operation.Behaviors.Find<DataContractSerializerOperationBehavior>() == null)
                    {
                        operation.Behaviors.Add(new DataContractSerializerOperationBehavior(operation));
                        m_MonoSerializerBehaviors.Add(operation);
                    }
                }
            }
            return description;
        }

        /// <summary>
        /// Mono's serializer behavior would put its SOAP formatter over the web formatter, so the ones added
        /// above go before the dispatchers are built.
        /// </summary>
        protected override void OnOpening()
        {
            foreach (OperationDescription operation in m_MonoSerializerBehaviors)
            {
                operation.Behaviors.Remove<DataContractSerializerOperationBehavior>();
            }
            base.OnOpening();
        }
    }
}
