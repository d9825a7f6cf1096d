/*
 * Immutable payment details for a services document: payment type, method and service payment type
 * as id-name pairs, free-text details, a paid flag and four double amounts. ServicesDocumentEntity
 * reads Cost from this object to derive its totals.
 */
namespace Assistant.Data.Entities.Documents.Services
{
    public class ServicesPaymentInfoEntity
    {
        public ServicesPaymentInfoEntity(long paymentTypeId,
            string paymentTypeName,
            string paymentDetails,
            double cost,
            double quantity,
            double discount,
            double toPay,
            long servicePaymentMethodId,
            string servicePaymentMethodName,
            bool isPaid,
            long servicePaymentTypeId,
            string servicePaymentTypeName)
        {
            PaymentTypeId = paymentTypeId;
            PaymentTypeName = paymentTypeName;
            PaymentDetails = paymentDetails;
            Cost = cost;
            Quantity = quantity;
            Discount = discount;
            ToPay = toPay;
            ServicePaymentMethodId = servicePaymentMethodId;
            ServicePaymentMethodName = servicePaymentMethodName;
            IsPaid = isPaid;
            ServicePaymentTypeId = servicePaymentTypeId;
            ServicePaymentTypeName = servicePaymentTypeName;
        }

        public long PaymentTypeId { get; }

        public string PaymentTypeName { get; }

        public string PaymentDetails { get; }

        /// <summary>
        /// Amounts are doubles, unlike the decimal amounts of the other document entities, so Cost
        /// goes through an explicit decimal cast where totals are derived.
        /// </summary>
        public double Cost { get; }
        
        public double Quantity { get; }

        public double Discount { get; }

        public double ToPay { get; }

        public long ServicePaymentMethodId { get; }

        public string ServicePaymentMethodName { get; }

        /// <summary>
        /// IsPaid is stored as given and not derived from ToPay or Cost.
        /// </summary>
        public bool IsPaid { get; }

        public long ServicePaymentTypeId { get; }

        public string ServicePaymentTypeName { get; }
    }
}
