/*
 * Serves billing answers keyed on six fixed test phone numbers. GetBillDataAsync waits 2.5 seconds
 * and maps five of the numbers to debts due in the future, today or in the past; the sixth throws
 * a 500 CybenoServiceException. GetHasDebitAsync returns an immediate flag for the same numbers
 * and throws for the sixth. Unlisted numbers get an empty BillData and false. GetBillPDFAsync
 * calls the real endpoint, using the same 404-to-empty rule as BillService.
 */
using System;
using System.Net;
using ObriMex.Models;
using ObriMex.Utils;
using System.Threading.Tasks;

namespace ObriMex.Services
{
    public class FakeBillService : IBillService
    {
        public async Task<BillData> GetBillDataAsync(string mobilePhone)
        {
            // The delay applies to every number, including the one that throws.
            await Task.Delay(2500);

            //Deuda con vencimiento futuro.
            if (mobilePhone == "090000001")
            {
                // The first two cases both fall due two days from today; they differ only in the
                // amount.
                return new BillData
                {
                    Debt    = 1667.66,
                    DueDate = DateTime.Today.AddDays(2),
                };
            }

            //Deuda con vencimiento próximo.
            if (mobilePhone == "090000002")
            {
                return new BillData
                {
                    Debt    = 750.08,
                    DueDate = DateTime.Today.AddDays(2),
                };
            }

            //Deuda con vencimiento hoy.
            if (mobilePhone == "090000003")
            {
                return new BillData
                {
                    Debt    = 867.52,
                    DueDate = DateTime.Today,
                };
            }

            //Deuda vencida.
            if (mobilePhone == "090000004")
            {
                return new BillData
                {
                    Debt    = 9521,
                    DueDate = DateTime.Today.AddDays(-5),
                };
            }

            if (mobilePhone == "090000005")
            {
                return new BillData
                {
                    Debt    = 750,
                    DueDate = DateTime.Today.AddDays(10),
                };
            }

            //Error crítico
            if (mobilePhone == "090000006")
                throw new CybenoServiceException(HttpStatusCode.InternalServerError, new ResponseError() { StatusCode = (int)HttpStatusCode.InternalServerError, Message = "Error crítico" });

            // Any other number, including null, yields a BillData with default fields.
            return new BillData();
        }

        public async Task<string> GetBillPDFAsync(string mobilePhone)
        {
            try
            {
                // The REST client and settings are resolved from DependencyContainer on each call
                // rather than injected, so both must be registered before this method runs.
                return await DependencyContainer.Resolve<IRestClient>().GetAsync<string>(DependencyContainer.Resolve<ISettings>().Urls.GetBillPDF.Replace("*PhoneNumber*", mobilePhone), "");
            }
            catch (CybenoServiceException ex)
            {
                if (ex.StatusCode == HttpStatusCode.NotFound)
                    return await Task.FromResult(string.Empty);

                throw ex;
            }
        }

        /// <summary>
        /// This method is not async, so results come back as already completed tasks. The error
        /// case throws synchronously from the call itself instead of through the returned task.
        /// </summary>
        public Task<bool> GetHasDebitAsync(string mobilePhone)
        {
            if (mobilePhone == "090000001")
            {
                return Task.FromResult(false);
            }

            if (mobilePhone == "090000002")
            {
                return Task.FromResult(true);
            }

            if (mobilePhone == "090000003")
            {
                return Task.FromResult(false);
            }

            if (mobilePhone == "090000004")
            {
                return Task.FromResult(false);
            }

            if (mobilePhone == "090000005")
            {
                return Task.FromResult(true);
            }

            //Error crítico
            if (mobilePhone == "090000006")
                throw new CybenoServiceException(HttpStatusCode.InternalServerError, new ResponseError() { StatusCode = (int)HttpStatusCode.InternalServerError, Message = "Error crítico" });

            return Task.FromResult(false);
        }
    }
}
