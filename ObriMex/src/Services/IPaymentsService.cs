/*
 * Declares a payment flow that is generic over PaymentData subtypes: configuration by phone
 * number; starting, fetching and confirming a payment; and deleting a credit card.
 */
using System.Threading.Tasks;

namespace ObriMex.Services
{
    using Models;

    public interface IPaymentsService
    {
        /// <summary>
        /// No argument here has type T, so the compiler cannot infer it and callers must name T
        /// explicitly.
        /// </summary>
        Task<PaymentConfig> GetConfigAsync<T>(string mobilePhone) where T : PaymentData;
        Task<PaymentInfo> InitPaymentAsync<T>(T data) where T : PaymentData;
        Task<PaymentInfo> GetPaymentAsync<T>(T data) where T : PaymentData;
        Task<PaymentResult> ConfirmPaymentAsync<T>(T data) where T : PaymentData;
        Task DeleteCreditCardAsync<T>(T data) where T : PaymentData;
    }
}
