/*
 * Shows a packing-list PDF whose file path and name come from the shared PdfSettings. From the
 * page, the user can email the PDF, copy it into the documents folder, or go back. The constructor
 * sets the header once; OnAppearing reloads the viewer and the badge text each time the page is
 * shown.
 */
using System;
using Syncfusion.SfPdfViewer.XForms;
using System.IO;
using Xamarin.Forms;
using System.Collections.Generic;
using AlraFen.Models;
using AlraFen.Services;
using Syncfusion.XForms.BadgeView;

namespace AlraFen
{
    public partial class PdfViewerPage : ContentPage
    {
        public PdfViewerPage()
        {
            InitializeComponent();
            headerLabel.Text = PdfSettings.PdfFileNameWithExtension;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Each appearance opens the file at PackingListPdfFilePath again for reading and hands
            // the stream to the viewer.
            FileStream fileStream = new FileStream(PdfSettings.PackingListPdfFilePath, FileMode.Open, FileAccess.Read);
            pdfViewerControl.LoadDocument(fileStream);
            EmailButtonSendBadge.BadgeText = PdfSettings.EmailButtonSendBadgeText;
        }

        async void SendPdfInEmail_Clicked(object sender, EventArgs e)
        {
            // The flag is set before the await, so it stays true even if sending fails or throws.
            PdfSettings.UserHasUsedSendPdf = true;

            await EmailService.SendEmailWithAttachment("Countdown Packing List!", "(Packing List PDF Attached)", PdfSettings.PackingListPdfFilePath);
        }

        void DownloadPdf_Clicked(object sender, EventArgs e)
        {
            // The copy keeps the same file name shown in the header.
            var myDocumentPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            var testFileName = PdfSettings.PdfFileNameWithExtension;
            var testFileDestination = Path.Combine(myDocumentPath, testFileName);

            // File.Copy with overwrite replaces an existing destination, so a second
            // tap succeeds.
            File.Copy(PdfSettings.PackingListPdfFilePath, testFileDestination, true);
        }

        void myBackButton_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // The return value of OnBackButtonPressed is ignored, so the page is popped either
                // way.
                OnBackButtonPressed();
                await Navigation.PopAsync();
            });
        }
    }
}
