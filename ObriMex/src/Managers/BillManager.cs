/*
 * Fetches a phone's bill data through the cached base lookup, passes debit and PDF requests to the
 * bill service, and keeps one local PDF copy of the invoice. DownloadPdfFile decides whether a new
 * copy is needed and starts GetAndSaveBillPDFAsync in the background, which decodes the service's
 * Base64 text and saves it under BillPdfName. The preference PdfInvoice_DownloadDate is the state
 * they share: it is set to today after a save that leaves a file, and reset to DateTime.MinValue
 * on delete.
 */
using System;
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;

namespace ObriMex.Managers
{
    public class BillManager : BaseManager, IBillManager
	{
		protected readonly IBillService billService;
        protected readonly IAppPreferences appPreferences;

        public BillManager(IBillService billService, ICacheManager cacheManager, IAppPreferences appPref) : base(cacheManager)
		{
			this.billService = billService;
            this.appPreferences = appPref;
		}

		public async Task<Result<BillData>> GetBillDataAsync(string mobilePhone, Func<Result<BillData>, Exception, Task> onUpdate)
		{
			return await GetBillAsync(mobilePhone, onUpdate, ServiceRequest.Always);
		}

		/// <summary>
		/// The two public getters differ only in the ServiceRequest mode they hand to GetBillAsync:
		/// Always for GetBillDataAsync, Daily for this home variant.
		/// </summary>
		public async Task<Result<BillData>> GetBillData_Home_Async(string mobilePhone, Func<Result<BillData>, Exception, Task> onUpdate)
		{
			return await GetBillAsync(mobilePhone, onUpdate, ServiceRequest.Daily);
		}

		public async Task<bool> GetHasDebit(string mobilePhone)
		{
			return await billService.GetHasDebitAsync(mobilePhone);
		}

		private async Task<Result<BillData>> GetBillAsync(string mobilePhone, Func<Result<BillData>, Exception, Task> onUpdate, ServiceRequest servRequest)
		{
            // A number that PhoneNumber.IsCybeno refuses is checked here, before the cache or the
            // service is used.
            Validator.Check(PhoneNumber.IsCybeno(mobilePhone), "Número de teléfono inválido. Verificá que esté bien.");
			return await GetFromCacheAsync(() => billService.GetBillDataAsync(mobilePhone), onUpdate, servRequest);
		}

        /// <summary> Al llamar a este método se debe aplicar una barra de progreso/carga</summary>
        public async Task<string> GetBillPDFAsync(string mobilePhone)
        {
            return await billService.GetBillPDFAsync(mobilePhone);
        }

        // Descarga un pdf en la ruta de Archivo del device. Siempre y cuando la deuda sea > 0
        public void DownloadPdfFile(BillData billData, string mobilePhone)
        {
            if (billData != null && billData.Debt > 0)
            {
                var date = appPreferences.PdfInvoice_DownloadDate.ToShortDateString();
                // A copy is fetched when no download is recorded (the date is MinValue) or the
                // last one was in another month; for example, a file saved in month 5 is fetched
                // again once today is in month 6. Task.Run is not awaited, so this method returns
                // before the file is saved.
                if (date == DateTime.MinValue.ToShortDateString() || appPreferences.PdfInvoice_DownloadDate.Month != DateTime.Today.Month)
                    Task.Run(async () => await GetAndSaveBillPDFAsync(mobilePhone));
            }
        }

        public async Task GetAndSaveBillPDFAsync(string mobilePhone)
        {
            var pdf = await GetBillPDFAsync(mobilePhone);
            if (!string.IsNullOrWhiteSpace(pdf))
            {
                var data = Convert.FromBase64String(pdf);
                var stream = new System.IO.MemoryStream(data);
                await FileManager.SavePDFFileAsync(BillPdfName, stream);
                // The date is recorded only when the file is found after saving, so a save that
                // leaves no file lets the next DownloadPdfFile call try again.
                if (await FileManager.ExistsAsync(BillPdfName))
                {
                    appPreferences.PdfInvoice_DownloadDate = DateTime.Today;
                }
            }
            else if (await FileManager.ExistsAsync(BillPdfName))
            {
                // no data from the service but a saved file exists, then delete the file since it is outdated
                await DeleteBillPDFAsync(); 
            }
        }

        public async Task<bool> DeleteBillPDFAsync()
        {
            var result = await FileManager.DeleteFile(BillPdfName);
            // The date is cleared even when DeleteFile returns false, so the next DownloadPdfFile
            // call with debt above 0 fetches again.
            appPreferences.PdfInvoice_DownloadDate = DateTime.MinValue;
            return result;
        }

        public string BillPdfName { get => "Factura.pdf"; }

    }
}
