/*
 * Stands in for the recharge service. Both option lists are fixed, ignore the phone number and
 * arrive after a two-second delay, while RechargeAsync succeeds or fails depending on the clock.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using ObriMex.Models;

namespace ObriMex.Services
{
    public class FakeRechargeService : IRechargeService
    {
        public async Task<PostpaidRechargeOptions> GetPostpaidOptionsAsync(string mobilePhone)
        {
            await Task.Delay(2000);
            // A collection initializer, which requires the options type to be enumerable and to
            // have an Add method; the entries are listed from the highest amount down.
            return new PostpaidRechargeOptions
            {
                new RechargeOption { Amount = 300, Name = "CARGA 300" },
                new RechargeOption { Amount = 200, Name = "CARGA 200" },
                new RechargeOption { Amount = 100, Name = "CARGA 100" },
            };
        }

        public async Task<PrepaidRechargeOptions> GetPrepaidOptionsAsync(string mobilePhone)
        {
            await Task.Delay(2000);
            return new PrepaidRechargeOptions
            {
                new RechargeOption { Amount = 150, Name = "CARGA 150 SOS" },
                new RechargeOption { Amount = 120, Name = "CARGA 120 SOS" },
                new RechargeOption { Amount = 90, Name = "CARGA 90 SOS" },
                new RechargeOption { Amount = 40, Name = "CARGA 40 SOS" },
            };
        }

        public async Task RechargeAsync(string mobilePhone, string code)
        {
            await Task.Delay(1500);
            // Passes only when the current tick count divides by three, so a tick count of 300
            // passes and 301 throws, roughly two calls in three fail. The failure's ResponseError
            // sets only Details, leaving StatusCode at 0 and Message null.
            if (DateTime.Now.Ticks % 3 == 0)
            {
                await Task.FromResult(true);
            }
            else
            {
                throw new CybenoServiceException(HttpStatusCode.InternalServerError, new ResponseError
                {
                    Details = "Es un stub"
                });
            }
        }
    }
}
