using System;
using System.IO;
using PdfSharp.Pdf;
using Xunit;

namespace E_Product.Tests
{
    public class PageRangeViewModelTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own random temp folder.
        /// Dispose deletes that folder with its contents.
        /// </summary>
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public PageRangeViewModelTests() => Directory.CreateDirectory(this._Folder);

        public void Dispose() => Directory.Delete(this._Folder, true);

        private string WritePdf(int pageCount)
        {
            // The name is fixed, so a second call in the same test overwrites the file that an
            // earlier view model was given.
            string path = Path.Combine(this._Folder, "source.pdf");
            using (var document = new PdfDocument())
            {
                for (int i = 0; i < pageCount; i++)
                {
                    document.AddPage();
                }
                document.Save(path);
            }
            return path;
        }

        [Fact]
        public void ChoosingASourcePdf_SetsToPageToItsPageCount()
        {
            string path = this.WritePdf(3);
            var tailor = new TailorPDFViewModel();
            var rotate = new RotatePagesViewModel();

            tailor.SourceFilePath = path;
            rotate.SourceFilePath = path;

            Assert.Equal(3, tailor.ToPage);
            Assert.Equal(3, rotate.ToPage);
        }

        [Fact]
        public void Tailor_MissingSource_SetsToPageToZero()
        {
            var tailor = new TailorPDFViewModel { SourceFilePath = this.WritePdf(3) };

            // Tailor falls back to 0 when the file is missing, instead of keeping the 3 it had.
            tailor.SourceFilePath = Path.Combine(this._Folder, "missing.pdf");

            Assert.Equal(0, tailor.ToPage);
        }

        [Fact]
        public void ChoosingAnUnreadableSource_DoesNotThrow()
        {
            var tailor = new TailorPDFViewModel { SourceFilePath = this.WritePdf(3) };
            var rotate = new RotatePagesViewModel { SourceFilePath = this.WritePdf(3) };
            string path = Path.Combine(this._Folder, "broken.pdf");
            // Plain text with a .pdf name, so that opening it as a PDF fails.
            File.WriteAllText(path, "not a pdf");

            tailor.SourceFilePath = path;
            rotate.SourceFilePath = path;

            // The two view models handle the failure differently: Tailor resets ToPage to 0, while
            // Rotate keeps the 3 from the earlier file.
            Assert.Equal(0, tailor.ToPage);
            Assert.Equal(3, rotate.ToPage);
        }
    }
}
