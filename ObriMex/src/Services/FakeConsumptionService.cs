/*
 * Builds usage figures from the last digit of the phone number after a one-second delay.
 * GetConsumptionAsync only ever takes this successful path.
 */
using ObriMex.Models;
using System;
using System.Net;
using System.Threading.Tasks;

namespace ObriMex.Services
{
    public class FakeConsumptionService : IConsumptionService
    {
        public Task<Consumption> GetConsumptionAsync(string mobilePhone)
        {
            return GetOkAsync(mobilePhone);
        }

        private async Task<Consumption> GetOkAsync(string mobilePhone)
        {
            // The last character must be a digit or int.Parse throws, and an empty string fails on
            // the index. Example: digit 7 gives 7 % 3 = 1, so 0 minutes, 0 data and 5 SMS. Digit 6
            // gives 83 minutes, 11673.6 × 1024 × 1024 data and 30 SMS. Digit 8 gives 9999 minutes,
            // 1023 × 1024 × 1024 data and 30 SMS.
            int lastNumber = int.Parse(mobilePhone[mobilePhone.Length - 1].ToString());

            await Task.Delay(1000);

            return new Consumption
            {
                Min          = lastNumber % 3 == 0 ? 83 : (lastNumber % 3 == 1 ? 0 : 9999),
                Data         = (lastNumber % 3 == 0 ? 11673.6 : (lastNumber % 3 == 1? 0 : 1023)) * 1024 * 1024,
                Sms          = lastNumber % 3 == 5 ? 0 : (lastNumber % 3 == 1? 5 : 30),
                LastUpdate   = DateTime.Now,
            };
        }

        private async Task<Consumption> GetErrorAsync(string mobilePhone)
        {
            await Task.Delay(1000);

            throw new CybenoServiceException(HttpStatusCode.InternalServerError, new ResponseError(), "error");
        }
    }
}
