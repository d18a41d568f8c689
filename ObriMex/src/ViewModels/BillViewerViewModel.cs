/*
 * Shows a bill PDF that was saved earlier: initialization checks whether the file named by the
 * bill manager exists, then either exposes its full path for display or sets BillError.
 */
using ObriMex.Managers;
using ObriMex.Utils;
using System.Threading.Tasks;

namespace ObriMex.ViewModels
{
    public class BillViewerViewModel : BaseViewModel
    {
        readonly IBillManager billManager;

        string pdfUrl;
        public string PdfUrl
        {
            get => pdfUrl;
            set => SetPropertyValue(ref pdfUrl, value);
        }

        bool billError;
        public bool BillError
        {
            get => billError;
            set => SetPropertyValue(ref billError, value);
        }

        public BillViewerViewModel(IBillManager billManager)
        {
            this.billManager = billManager;
        }

        public override Task InitializeAsync(object navigationData) =>
            TryExecute(async () =>
            {
                // Reset first so that a repeat initialization clears an earlier miss. This
                // override does not call the base, so the menu highlight is not set here, and
                // exceptions from the file checks are logged by TryExecute and leave PdfUrl
                // unchanged.
                BillError = false;
                if (await FileManager.ExistsAsync(billManager.BillPdfName))
                {
                    PdfUrl = FileManager.GetFilePathFromRoot(billManager.BillPdfName);
                }
                else
                {
                    BillError = true;
                }
            });
    }
}
