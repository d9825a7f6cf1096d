/*
 * Aggregate for one transport-type services document, exposed through the document, item and
 * client-info interfaces. The constructor stores the customer, receiver, delivery, linked
 * documents, online, shipment, cost lines, payment, agent and state as given, then derives both
 * totals from the payment's Cost. Type is fixed to DocumentType.Transport, and the client name and
 * phone switch between customer and receiver depending on whether an agent is set.
 */
using System;
using System.Collections.Generic;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums.Catalog;
using Assistant.ViewModel.Documents.ContextActions;

namespace Assistant.Data.Entities.Documents.Services
{
    public class ServicesDocumentEntity : IBaseDocumentEntity, IDocumentItemEntity<ActionType>, IClientInfoEntity
    {
        public ServicesDocumentEntity(
            long docId,
            string docName,
            long marketId,
            DateTimeOffset docCreated,
            string docBarcode,
            long createdPersonId,
            string createdPerson,
            long? shippedPersonId,
            string shippedPersonName,
            ServicesCustomerEntity customer,
            ServicesCustomerEntity receiver,
            Delivery.InfoEntity delivery,
            List<DeliveryDocumentEntity> deliveryDocuments,
            ServicesOnlineEntity online,
            ServiceShipmentInfoEntity shipment,
            List<CostOfServiceItemEntity> costOfServices,
            ServicesPaymentInfoEntity payment,
            AgentEntity agent,
            bool customerAndReceiverDataMatch,
            DocumentStateEntity<ActionType> documentState,
            bool isOnline)
        {
            Id = docId;
            Name = docName;
            DateOfCreation = docCreated;
            MarketId = marketId;
            DocBarcode = docBarcode;
            CreatedPersonId = createdPersonId;
            CreatedPerson = createdPerson;
            ShippedPersonId = shippedPersonId;
            ShippedPersonName = shippedPersonName;
            Customer = customer;
            Receiver = receiver;
            Delivery = delivery;
            DeliveryDocuments = deliveryDocuments;
            Online = online;
            Shipment = shipment;
            CostOfServices = costOfServices;
            Payment = payment;
            Agent = agent;
            CustomerAndReceiverDataMatch = customerAndReceiverDataMatch;
            DocumentState = documentState;
            IsOnline = isOnline;

            // Payment must be non-null or this throws NullReferenceException; casting the double
            // Cost to decimal throws OverflowException for NaN, infinity or values out of decimal
            // range. TotalPrice is Cost divided by 1.2, e.g. Cost 120.0 gives TotalPrice 100 and
            // TotalPriceWithNds 120.
            TotalPrice = (decimal)payment.Cost / 1.2m;
            TotalPriceWithNds = (decimal)payment.Cost;
        }

        public long Id { get; }
        
        public string Name { get; }

        public DateTimeOffset DateOfCreation { get; }
        
        public long MarketId { get; }
        
        public string DocBarcode { get; }

        public long CreatedPersonId { get; }
        
        public string CreatedPerson { get; }

        public long? ShippedPersonId { get; }
        
        public string ShippedPersonName { get; }

        public ServicesCustomerEntity Customer { get; }
        
        public ServicesCustomerEntity Receiver { get; }

        public Delivery.InfoEntity Delivery { get; }
        
        public List<DeliveryDocumentEntity> DeliveryDocuments { get; }

        public ServicesOnlineEntity Online { get; }

        public ServiceShipmentInfoEntity Shipment { get; }
        
        public List<CostOfServiceItemEntity> CostOfServices { get; }

        public ServicesPaymentInfoEntity Payment { get; }
        
        public AgentEntity Agent { get; }
       
        public bool CustomerAndReceiverDataMatch { get; }

        public DocumentStateEntity<ActionType> DocumentState { get; }

        /// <summary>
        /// Type does not come from any argument; every instance reports Transport.
        /// </summary>
        public DocumentType Type => DocumentType.Transport;

        public decimal TotalPrice { get; }

        public decimal TotalPriceWithNds { get; }

        /// <summary>
        /// With no agent the client is the customer; with an agent it is the receiver. A null
        /// customer or receiver yields null rather than throwing.
        /// </summary>
        public string ClientName => Agent == null ? Customer?.ToString() : Receiver?.ToString();

        /// <summary>
        /// Follows the same agent rule as ClientName and returns only the first phone number.
        /// </summary>
        public string ClientPhone => Agent == null ? Customer?.PhoneNumberFirst : Receiver?.PhoneNumberFirst;

        public bool IsOnline { get; }
    }
}
