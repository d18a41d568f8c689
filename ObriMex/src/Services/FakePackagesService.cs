/*
 * Stands in for the packages service, returning canned data after a fixed 1.5 second delay, with
 * behaviour keyed on the phone number string. Four stub numbers get the same hard-coded
 * five-package catalogue, and a fifth gets a server error when listing. One number fails both
 * purchase calls, and one number reports a single active package. Any other number gets an empty
 * catalogue and no active packages. Errors are raised as CybenoServiceException with a 500 status,
 * so callers see the same exception type as from a failed real request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using ObriMex.Models;

namespace ObriMex.Services
{
    public class FakePackagesService : IPackagesService
    {
        public async Task BuyPackageAsync(string mobilePhone, string packageCode)
        {
            await Task.Delay(1500);

            // This number always fails purchases with a 500, matching the shape
            // CybenoResponseHandler produces for server errors.
            if (mobilePhone == "099000001")
            {
                throw new CybenoServiceException(HttpStatusCode.InternalServerError, new ResponseError
                {
                    StatusCode = (int)HttpStatusCode.InternalServerError,
                    Message = "Error crítico"
                });
            }
        }

        public async Task BuySubscriptionPackageAsync(string mobilePhone, string packageCode)
        {
            await Task.Delay(1500);

            if (mobilePhone == "099000001")
            {
                throw new CybenoServiceException(HttpStatusCode.InternalServerError, new ResponseError
                {
                    StatusCode = (int)HttpStatusCode.InternalServerError,
                    Message = "Error crítico"
                });
            }
        }

        public async Task<List<string>> GetActivePackagesAsync(string mobilePhone)
        {
            await Task.Delay(1500);

            // Only this number has an active package; every other number gets an empty list, never
            // null.
            if (mobilePhone == "099000002")
            {
                return new List<string>
                {
                    "DUO 7"
                };
            }

            return new List<string>();
        }

        public async Task<Package> GetPackageAsync(string mobilePhone, string packageCode)
        {
            // Matches packageCode against Name and returns null when no name matches or the number
            // gets an empty catalogue; for example, "DUO" finds the highlighted package for any of
            // the four catalogue numbers. For the number whose listing fails, the exception from
            // GetPackagesAsync propagates out of this method.
            return (await GetPackagesAsync(mobilePhone)).FirstOrDefault(p => p.Name == packageCode);
        }

        public async Task<Packages> GetPackagesAsync(string mobilePhone)
        {
            await Task.Delay(1500);

            if (mobilePhone == "099000001")
            {
                return GetPostPaidPackages();
            }

            if (mobilePhone == "099000002")
            {
                return GetPostPaidPackages();
            }

            if (mobilePhone == "099000003")
            {
                return GetPostPaidPackages();
            }

            if (mobilePhone == "099000004")
            {
                return GetPostPaidPackages();
            }

            // The one number whose listing fails, so GetPackageAsync fails for it as well.
            if (mobilePhone == "099000005")
            {
                throw new CybenoServiceException(HttpStatusCode.InternalServerError, new ResponseError
                {
                    StatusCode = (int)HttpStatusCode.InternalServerError,
                    Message = "Error crítico"
                });
            }

            // Unknown numbers get an empty catalogue rather than null.
            return new Packages();
        }

        /// <summary>
        /// Builds new objects on every call, so a caller that changes one result does not affect
        /// later calls. The second entry has no Type, only DUO is highlighted, DUO has no Minutes,
        /// and no entry sets Description.
        /// </summary>
        private Packages GetPostPaidPackages()
        {
            return new Packages(new List<Package>
            {
                new Package
                {
                    Name = "20 DIAS", Data = "2 GB", Duration = "20 días", Minutes = "200 MIN", Type = "Suscripción",
                    Amount = 199
                },
                new Package
                {
                    Name = "15 DIAS", Data = "1.5 GB", Duration = "15 días", Minutes = "150 MIN", Amount = 179
                },
                new Package
                {
                    Name = "10 DIAS", Data = "1 GB", Duration = "10 días", Minutes = "100 MIN", Type = "Puntual",
                    Amount = 129
                },
                new Package
                {
                    Name = "5 DIAS", Data = "500 MB", Duration = "5 días", Minutes = "50 MIN", Type = "Roaming",
                    Amount = 99
                },
                new Package
                {
                    Name = "DUO", Data = "5 GB + 10 GB", Type = "Puntual", Duration = "15 días",
                    Amount = 250, Highlighted = true
                },
            });
        }
    }
}
