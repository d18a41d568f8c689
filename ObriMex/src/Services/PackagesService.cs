/*
 * Calls the packages endpoints through IRestClient. Each method takes a URL template from
 * settings, substitutes the phone number (and, for a single package, the code) into the
 * *PhoneNumber* and *PackageCode* placeholders, then sends the request. Catalogue replies are
 * deserialized into the nested Spanish-keyed detail types, whose ToModel flattens the attribute
 * list into the app's Package fields. Both purchase calls post a small body that holds only the
 * package code.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ObriMex.Models;
using Newtonsoft.Json;

namespace ObriMex.Services
{
    public class PackagesService : IPackagesService
    {
        private readonly IRestClient restClient;
        private readonly Utils.ISettings settings;

        public PackagesService(IRestClient restClient, Utils.ISettings settings)
        {
            this.restClient = restClient;
            this.settings = settings;
        }

        public async Task<Packages> GetPackagesAsync(string mobilePhone)
        {
            string url = settings.Urls.GetPackages.Replace("*PhoneNumber*", mobilePhone);
            var result = await restClient.GetAsync<PackagesDetails>(url);
            // A null reply becomes an empty catalogue instead of null, so callers can always
            // enumerate the result.
            return new Packages(result?.Select(p => p.ToModel()) ?? new List<Package>());
        }

        public async Task<Package> GetPackageAsync(string mobilePhone, string packageCode)
        {
            string url = settings.Urls.GetPackage.Replace("*PhoneNumber*", mobilePhone).Replace("*PackageCode*", packageCode);
            var result = await restClient.GetAsync<PackageDetail>(url);
            // A null reply passes through as null.
            return result?.ToModel();
        }

        public async Task BuyPackageAsync(string mobilePhone, string packageCode)
        {
            string url = settings.Urls.BuyPackage.Replace("*PhoneNumber*", mobilePhone);
            // The reply is read as a long and discarded; callers see only completion or an
            // exception.
            await restClient.PostAsync<BuyPackageRequest, long>(url, new BuyPackageRequest { Code = packageCode });
        }

        public async Task<List<string>> GetActivePackagesAsync(string mobilePhone)
        {
            string url = settings.Urls.GetActivePackages.Replace("*PhoneNumber*", mobilePhone);
            // Returned as received: unlike GetPackagesAsync, a null reply is not replaced with an
            // empty list.
            var result = await restClient.GetAsync<List<string>>(url);
            return result;
        }

        public async Task BuySubscriptionPackageAsync(string mobilePhone, string packageCode)
        {
            string url = settings.Urls.BuySubscriptionPackage.Replace("*PhoneNumber*", mobilePhone);
            // As object, so the overload that ignores the reply body is the one called.
            await restClient.PostAsync(url, (object)new BuyPackageRequest { Code = packageCode });
        }

        /// <summary>
        /// Target type for the catalogue reply; every member forwards to an inner List, so it
        /// behaves like List&lt;PackageDetail&gt;.
        /// </summary>
        public class PackagesDetails : IList<PackageDetail>
        {
            private readonly IList<PackageDetail> options;

            public PackagesDetails()
            {
                options = new List<PackageDetail>();
            }

            public PackagesDetails(IEnumerable<PackageDetail> options)
            {
                this.options = new List<PackageDetail>();
                // Copies the items into its own list, so later changes to the source do not reach
                // it; a null source leaves the list empty.
                options?.ForEach(opt => this.options.Add(opt));
            }

            public int Count => options.Count;

            public bool IsReadOnly => options.IsReadOnly;

            public PackageDetail this[int index]
            {
                get => options[index];
                set => options[index] = value;
            }

            public int IndexOf(PackageDetail item)
            {
                return options.IndexOf(item);
            }

            public void Insert(int index, PackageDetail item)
            {
                options.Insert(index, item);
            }

            public void RemoveAt(int index)
            {
                options.RemoveAt(index);
            }

            public void Add(PackageDetail item)
            {
                options.Add(item);
            }

            public void Clear()
            {
                options.Clear();
            }

            public bool Contains(PackageDetail item)
            {
                return options.Contains(item);
            }

            public void CopyTo(PackageDetail[] array, int arrayIndex)
            {
                options.CopyTo(array, arrayIndex);
            }

            public bool Remove(PackageDetail item)
            {
                return options.Remove(item);
            }

            public IEnumerator<PackageDetail> GetEnumerator()
            {
                return options.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return options.GetEnumerator();
            }
        }

        public class PackageDetail
        {
            [JsonProperty("Nombre")]
            public string Name { get; set; }
            [JsonProperty("Subtitulo")]
            public string Subtitle { get; set; }
            [JsonProperty("Descripcion")]
            public string Description { get; set; }
            [JsonProperty("Monto")]
            public double Amount { get; set; }
            [JsonProperty("Destacado")]
            public bool Highlighted { get; set; }
            [JsonProperty("TipoPaquete")]
            public string Type { get; set; }
            [JsonProperty("Atributos")]
            public List<PackageAttribute> Attibutes { get; set; }
            [JsonProperty("DescripcionApp")]
            public string HelpText { get; set; }

            /// <summary>
            /// Subtitle and Description are parsed but not copied; Package.Description comes from
            /// HelpText instead.
            /// </summary>
            public Package ToModel()
            {
                // Attributes are looked up by id: 4 fills Data, 1 fills Minutes and 5 fills
                // Duration. Each field joins Value1 and Value2 with a space, so Value1 "2" and
                // Value2 "GB" give "2 GB". A missing attribute or a null list leaves that field
                // null, and if two attributes share an id, only the first is used.
                var data = Attibutes?.FirstOrDefault(a => a.Id == 4);
                var mins = Attibutes?.FirstOrDefault(a => a.Id == 1);
                var days = Attibutes?.FirstOrDefault(a => a.Id == 5);
                return new Package
                {
                    Name = Name,
                    Data = data != null ? $"{data.Value1} {data.Value2}" : null,
                    Minutes = mins != null ? $"{mins.Value1} {mins.Value2}" : null,
                    Duration = days != null ? $"{days.Value1} {days.Value2}" : null,
                    Highlighted = Highlighted,
                    Type = Type,
                    Amount = Amount,
                    Description = HelpText
                };
            }
        }

        /// <summary>
        /// One entry of the attribute list; its Id decides which Package field ToModel fills with
        /// it.
        /// </summary>
        public class PackageAttribute
        {
            [JsonProperty("IdAtributo")]
            public int Id { get; set; }
            [JsonProperty("Nombre")]
            public string Name { get; set; }
            [JsonProperty("Valor1")]
            public string Value1 { get; set; }
            [JsonProperty("Valor2")]
            public string Value2 { get; set; }
        }

        /// <summary>
        /// Body for both purchase calls, serialized with the single key Codigo.
        /// </summary>
        public class BuyPackageRequest
        {
            [JsonProperty("Codigo")]
            public string Code { get; set; }
        }
    }
}
