/*
 * Bill access for a mobile number: bill data and a home variant, the bill PDF (fetch, save,
 * download, delete), a debit check, and the PDF name.
 */
using ObriMex.Models;
using System;
using System.Threading.Tasks;

namespace ObriMex.Managers
{
    public interface IBillManager
    {
        Task<Result<BillData>> GetBillDataAsync(string mobilePhone, Func<Result<BillData>, Exception, Task> onUpdate);
        Task<Result<BillData>> GetBillData_Home_Async(string mobilePhone, Func<Result<BillData>, Exception, Task> onUpdate);
        Task<string> GetBillPDFAsync(string mobilePhone);
        Task GetAndSaveBillPDFAsync(string mobilePhone);
        /// <summary>
        /// Unlike the others, this one is synchronous and takes bill data already loaded.
        /// </summary>
        void DownloadPdfFile(BillData billData, string mobilePhone);
        Task<bool> DeleteBillPDFAsync();
        Task<bool> GetHasDebit(string mobilePhone);
        string BillPdfName { get; }
    }
}
