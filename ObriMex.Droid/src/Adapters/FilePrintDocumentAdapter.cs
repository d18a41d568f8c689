/*
 * Prints an existing file as-is through the Android print framework. The adapter gets a display
 * name and a path. OnLayout describes one document under that name, and OnWrite copies the file's
 * bytes unchanged into the descriptor the print system supplies, ignoring the requested page
 * ranges.
 */
using Android.OS;
using Android.Print;
using Java.IO;
using System;

namespace ObriMex.Droid.Adapters
{
    public class FilePrintDocumentAdapter : PrintDocumentAdapter
    {
        readonly string _fileName;
        readonly string _filePath;

        public FilePrintDocumentAdapter(string fileName, string filePath)
        {
            _fileName = fileName;
            _filePath = filePath;
        }

        public override void OnLayout(PrintAttributes oldAttributes, PrintAttributes newAttributes, CancellationSignal cancellationSignal, LayoutResultCallback callback, Bundle extras)
        {
            // A cancelled layout is reported only through OnLayoutCancelled, hence the early
            // return.
            if (cancellationSignal.IsCanceled)
            {
                callback.OnLayoutCancelled();
                return;
            }

            // Passing true marks the layout as changed. No page count is given, so only the name
            // and the document content type describe the output.
            callback.OnLayoutFinished(new PrintDocumentInfo.Builder(_fileName)
                                                .SetContentType(PrintContentType.Document)
                                                .Build(), true);
        }

        public override void OnWrite(PageRange[] pages, Android.OS.ParcelFileDescriptor destination, Android.OS.CancellationSignal cancellationSignal, PrintDocumentAdapter.WriteResultCallback callback)
        {
            try
            {
                using (InputStream input = new FileInputStream(_filePath))
                {
                    using (OutputStream output = new FileOutputStream(destination.FileDescriptor))
                    {
                        // Copies in 1024-byte chunks until Read returns a non-positive count at
                        // end of stream; e.g. a 2500-byte file is written as 1024, 1024 and 452
                        // bytes.
                        byte[] buf = new byte[1024];
                        int bytesRead;
                        while ((bytesRead = input.Read(buf)) > 0)
                            output.Write(buf, 0, bytesRead);
                    }
                }
                // Any exception is reported through OnWriteFailed, so the callback is also
                // called when the file cannot be read.
                callback.OnWriteFinished(new[] { PageRange.AllPages });
            }
            catch (FileNotFoundException e)
            {
                callback.OnWriteFailed(e.Message);
            }
            catch (Exception e)
            {
                callback.OnWriteFailed(e.Message);
            }
        }
    }
}
