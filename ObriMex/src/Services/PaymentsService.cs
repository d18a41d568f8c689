/*
 * Talks to the payment endpoints for two flows, recharges and bill payments, and picks each URL by
 * the payment data type. A payment starts with InitPaymentAsync, which clears the payment id and
 * requests fresh payment info. GetPaymentAsync fetches the info for an existing id.
 * ConfirmPaymentAsync then sends the payment id, session token and card fields the caller has set
 * on the same data object. Any other PaymentData type throws NotImplementedException before a
 * request is made.
 */
using System;
using System.Threading.Tasks;
using ObriMex.Models;
using Newtonsoft.Json;

namespace ObriMex.Services
{
    public class PaymentsService : IPaymentsService
    {
        private readonly IRestClient restClient;
        private readonly Utils.ISettings settings;

        public PaymentsService(IRestClient restClient, Utils.ISettings settings)
        {
            this.restClient = restClient;
            this.settings = settings;
        }

        public async Task<PaymentConfig> GetConfigAsync<T>(string mobilePhone) where T : PaymentData
        {
            string url;
            // Compares the generic type argument exactly, so a subclass of RechargeData or
            // BillPaymentData takes the throwing branch.
            if (typeof(T) == typeof(RechargeData))
            {
                url = settings.Urls.GetRechargeConfig.Replace("*PhoneNumber*", mobilePhone);
            }
            else if (typeof(T) == typeof(BillPaymentData))
            {
                url = settings.Urls.GetBillPaymentConfig.Replace("*PhoneNumber*", mobilePhone);
            }
            else
            {
                throw new NotImplementedException("Invalid payment data type");
            }
            var config = await restClient.GetAsync<PaymentConfig>(url);
            return config;
        }

        public Task<PaymentInfo> InitPaymentAsync<T>(T data) where T : PaymentData
        {
            // Changes the caller's object, so after this call its PaymentId is null.
            data.PaymentId = null;
            return GetPaymentAsync(data);
        }

        public async Task<PaymentInfo> GetPaymentAsync<T>(T data) where T : PaymentData
        {
            string url;
            var request = new InitRequest
            {
                PaymentId = data.PaymentId.NullAsEmpty(),
                MobilePhone = data.MobilePhone,
                Amount = data.Amount
            };
            // Unlike the other methods, this tests the runtime object with is, so subclasses pass,
            // and so does a call where T is PaymentData. The URL always uses the paying number,
            // but for a recharge the body's Linea field is replaced with the number being
            // recharged.
            if (data is RechargeData)
            {
                url = settings.Urls.GetRechargeInfo.Replace("*PhoneNumber*", data.MobilePhone);
                request.MobilePhone = (data as RechargeData).MobilePhoneToRecharge;
            }
            else if (data is BillPaymentData)
            {
                url = settings.Urls.GetBillPaymentInfo.Replace("*PhoneNumber*", data.MobilePhone);
            }
            else
            {
                throw new NotImplementedException("Invalid payment data type");
            }
            var result = await restClient.PostAsync<InitRequest, PaymentInfo>(url, request);
            return result;
        }

        public async Task<PaymentResult> ConfirmPaymentAsync<T>(T data) where T : PaymentData
        {
            string url;
            // Same exact-type test as GetConfigAsync, so the static type T decides the URL here,
            // not the object's runtime type.
            if (typeof(T) == typeof(RechargeData))
            {
                url = settings.Urls.ConfirmRecharge.Replace("*PhoneNumber*", data.MobilePhone);
            }
            else if (typeof(T) == typeof(BillPaymentData))
            {
                url = settings.Urls.ConfirmBillPayment.Replace("*PhoneNumber*", data.MobilePhone);
            }
            else
            {
                throw new NotImplementedException("Invalid payment data type");
            }

            // The amount and the card fields are sent as the strings held on data; only the
            // security code goes through NullAsEmpty.
            var request = new ConfirmRequest
            {
                PaymentId = data.PaymentId,
                SessionToken = data.SessionToken,
                CardToken = data.CardToken,
                CardBrand = data.CardBrand,
                CardType = data.CardType,
                Mask = data.Mask,
                CardSecurityCode = data.CardSecurityCode.NullAsEmpty(),
                Amount = data.Amount
            };
            var result = await restClient.PostAsync<ConfirmRequest, PaymentResult>(url, request);
            return result;
        }

        public async Task DeleteCreditCardAsync<T>(T data) where T : PaymentData
        {
            string url;
            if (typeof(T) == typeof(RechargeData))
            {
                url = settings.Urls.RechargeDeleteCreditCard.Replace("*PhoneNumber*", data.MobilePhone);
            }
            else if (typeof(T) == typeof(BillPaymentData))
            {
                url = settings.Urls.BillPaymentDeleteCreditCard.Replace("*PhoneNumber*", data.MobilePhone);
            }
            else
            {
                throw new NotImplementedException("Invalid payment data type");
            }
            // Only the session token and the card token are sent.
            var request = new DeleteCreditCardRequest
            {
                SessionToken = data.SessionToken,
                CardToken = data.CardToken
            };
            await restClient.PostAsync(url, request);
        }

        /// <summary>
        /// Private wire types: properties use the app's names, and JsonProperty supplies the
        /// service's keys.
        /// </summary>
        private class InitRequest
        {
            [JsonProperty("IdPago")]
            public string PaymentId { get; set; }
            [JsonProperty("Linea")]
            public string MobilePhone { get; set; }
            [JsonProperty("Monto")]
            public string Amount { get; set; }
        }

        /// <summary>
        /// The payment id goes out under Identificacion here but under IdPago in InitRequest.
        /// </summary>
        private class ConfirmRequest
        {
            [JsonProperty("Identificacion")]
            public string PaymentId { get; set; }
            [JsonProperty("SessionToken")]
            public string SessionToken { get; set; }
            [JsonProperty("CardToken")]
            public string CardToken { get; set; }
            [JsonProperty("TipoTarjeta")]
            public string CardType { get; set; }
            [JsonProperty("Tarjeta")]
            public string CardBrand { get; set; }
            [JsonProperty("CcvTarjeta")]
            public string CardSecurityCode { get; set; }
            [JsonProperty("Monto")]
            public string Amount { get; set; }
            [JsonProperty("Mask")]
            public string Mask { get; set; }
        }

        private class DeleteCreditCardRequest
        {
            [JsonProperty("SessionToken")]
            public string SessionToken { get; set; }
            [JsonProperty("CardToken")]
            public string CardToken { get; set; }
        }
    }
}
