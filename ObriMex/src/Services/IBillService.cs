/*
 * Declares asynchronous bill queries by mobile phone number: BillData, the PDF returned as a
 * string, and a debit flag.
 */
using System.Threading.Tasks;

namespace ObriMex.Services
{
    using Models;

    public interface IBillService
    {
        Task<BillData> GetBillDataAsync(string mobilePhone);
        Task<string> GetBillPDFAsync(string mobilePhone);
        Task<bool> GetHasDebitAsync(string mobilePhone);
    }
}
