/*
 * Stands in for the payments service: each call waits, then returns fixed values. GetPaymentAsync
 * builds one canned payment with three saved cards. It then overwrites that payment's id and
 * session token with any non-empty ones the caller passed, so a caller continuing a payment gets
 * its own ids back. InitPaymentAsync clears the payment id first, so a new payment always gets the
 * canned id while keeping the caller's session token. Config and confirm return
 * default-constructed objects, and card deletion fails for one stub number only.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using ObriMex.Models;

namespace ObriMex.Services
{
    public class FakePaymentsService : IPaymentsService
    {
        public async Task<PaymentConfig> GetConfigAsync<T>(string mobilePhone) where T : PaymentData
        {
            await Task.Delay(2000);
            return new PaymentConfig();
        }

        public async Task<PaymentInfo> GetPaymentAsync<T>(T data) where T : PaymentData
        {
            await Task.Delay(2000);
            // The three cards cover both CVV settings and both expiry states, so screens can be
            // exercised against each combination.
            var result = new PaymentInfo
            {
                SessionToken = "4ea3f31a-ace7-4628-a31d-e32444624fc9",
                PaymentId = "236985",
                Cards = new System.Collections.Generic.List<WalletItem>
                {
                    new WalletItem
                    {
                        Token = "5bd0afc3-2f4f-4a3b-88ba-123584c3863a",
                        Mask = "603199******0370",
                        Brand = "Anda",
                        BrandCode = "ANDA",
                        Bin = "603199",
                        RequiresCVV = true,
                        Expired = false,
                        DueDate = "0422",
                        CardType = "C"
                    },
                    new WalletItem
                    {
                        Token = "9db719e5-3957-4599-8395-d8baaf79a754",
                        Mask = "601828******1829",
                        Brand = "Creditos Directos",
                        BrandCode = "CREDIR",
                        Bin = "601828",
                        RequiresCVV = false,
                        Expired = true,
                        DueDate = "0918",
                        CardType = "C"
                    },
                    new WalletItem
                    {
                        Token = "1ea719e5-3957-4599-8395-d8baaf79a8a3",
                        Mask = "539909******1010",
                        Brand = "Mastercard",
                        BrandCode = "MASTER",
                        Bin = "601830",
                        RequiresCVV = true,
                        Expired = false,
                        DueDate = "1018",
                        CardType = "C"
                    },
                }
            };
            // A null or empty id from the caller keeps the canned value.
            if (!string.IsNullOrEmpty(data.PaymentId))
            {
                result.PaymentId = data.PaymentId;
            }
            if (!string.IsNullOrEmpty(data.SessionToken))
            {
                result.SessionToken = data.SessionToken;
            }
            return result;
        }

        public Task<PaymentInfo> InitPaymentAsync<T>(T data) where T : PaymentData
        {
            // Mutates the caller's object, so after this call the caller's PaymentId is null too.
            data.PaymentId = null;
            return GetPaymentAsync(data);
        }

        public async Task<PaymentResult> ConfirmPaymentAsync<T>(T data) where T : PaymentData
        {
            await Task.Delay(2000);
            return new PaymentResult();
        }

        public async Task DeleteCreditCardAsync<T>(T data) where T : PaymentData
        {
            await Task.Delay(500);

            // Only this number fails deletion, with the same 500-status exception shape the real
            // response handler produces.
            if (data.MobilePhone == "099000004")
            {
                throw new CybenoServiceException(HttpStatusCode.InternalServerError, new ResponseError
                {
                    StatusCode = (int)HttpStatusCode.InternalServerError,
                    Message = "Error crítico"
                });
            }
        }
    }
}
