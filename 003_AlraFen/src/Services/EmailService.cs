/*
 * Opens the device's email composer through Xamarin.Essentials with a prefilled message. The four
 * contact methods differ only in the label passed to BuildAppSpecificSubject, and they all go
 * through SendEmail. SendEmailWithAttachment first logs the PDF settings to App Center Analytics
 * and then composes a message carrying a file. Both sending methods catch every exception and
 * report it to App Center Crashes with the serialized message, so no failure reaches the caller.
 */
using AlraFen.Models;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AlraFen.Services
{
    public static class EmailService
    {
        public static async Task SendContactDeveloperEmail()
        {
            await SendEmail(BuildAppSpecificSubject("Contact Developer"), "",
                new List<string> { "support@developer.example" });
        }
        public static async Task SendContactMeEmail()
        {
            await SendEmail(BuildAppSpecificSubject("Contact Me"), "",
                new List<string> { "support@developer.example" });
        }
        public static async Task SendAskAQuestionEmail()
        {
            await SendEmail(BuildAppSpecificSubject("Question"), "", new List<string> { "support@developer.example" });
        }
        public static async Task SendAppHelpEmail()
        {
            await SendEmail(BuildAppSpecificSubject("App Help"), "", new List<string> { "support@developer.example" });
        }

        /// <summary>
        /// Builds the subject from the app name, then the label, platform and version wrapped by
        /// WrapInParentheses; for example, name "X", label "Question", platform "Android" and
        /// version "1.2" give "X (Question Android 1.2)", or "X ((Question Android 1.2))" when
        /// FullApp is false.
        /// </summary>
        private static string BuildAppSpecificSubject(string subjectText)
        {
            return AppSettings.CurrentAppNameText + " " + WrapInParentheses(subjectText + " " + Device.RuntimePlatform + " " + AppSettings.ApplicationApkVersionNameText);
        }

        public static async Task SendEmail(string subject, string body, List<string> recipients)
        {
            // Created before the try so that both catch blocks can still serialize whatever fields
            // were set before a failure.
            var message = new EmailMessage();

            try
            {
                message.Subject = subject;
                message.Body = body;
                message.To = recipients;
                message.BodyFormat = EmailBodyFormat.PlainText;

                await Xamarin.Essentials.Email.ComposeAsync(message);
            }
            catch (FeatureNotSupportedException feNsException)
            {
                var properties = new Dictionary<string, string>
                {
                    {
                        "Message", JsonConvert.SerializeObject(message)
                    }
                };
                Crashes.TrackError(feNsException, properties);
            }
            catch (Exception exception)
            {
                var properties = new Dictionary<string, string>
                {
                    {
                        "Message", JsonConvert.SerializeObject(message)
                    }
                };
                Crashes.TrackError(exception, properties);
            }
        }

        /// <summary>
        /// Doubles each parenthesis when AppSettings.FullApp is false, so the subject line shows
        /// which build sent the message.
        /// </summary>
        private static string WrapInParentheses(string stringToWrap)
        {
            var firstParen = AppSettings.FullApp ? "(" : "((";
            var secondParen = AppSettings.FullApp ? ")" : "))";

            return firstParen + stringToWrap + secondParen;
        }

        public static async Task SendEmailWithAttachment(string subject, string body, string pdfFilePath)
        {
            // Analytics properties are string pairs, so the numeric and boolean settings are
            // converted with ToString.
            var pdfSettings = new Dictionary<string, string>
            {
                {"BlankCheckboxesCount", PdfSettings.BlankCheckboxesCount.ToString()},
                {"PdfFileName", PdfSettings.PdfFileName},
                {"PlaceEachListOnSeparatePages", PdfSettings.PlaceEachListOnSeparatePages.ToString()}
            };
            // The event is tracked before composing, so it is recorded even if composing then
            // fails or is cancelled.
            Analytics.TrackEvent("PDF Sent", pdfSettings);

            var message = new EmailMessage();

            try
            {
                message.Subject = subject;
                message.Body = body;
                // No recipients are set here, unlike SendEmail, so the composer opens with an
                // empty To field.
                message.BodyFormat = EmailBodyFormat.PlainText;

                // The file at pdfFilePath is attached as it is; any error from building the
                // attachment is caught below with the rest.
                var attachment = new EmailAttachment(pdfFilePath);
                message.Attachments.Add(attachment);

                await Xamarin.Essentials.Email.ComposeAsync(message);
            }
            catch (FeatureNotSupportedException feNsException)
            {
                var properties = new Dictionary<string, string>
                {
                    {
                        "Message", JsonConvert.SerializeObject(message)
                    }
                };
                Crashes.TrackError(feNsException, properties);
            }
            catch (Exception exception)
            {
                var properties = new Dictionary<string, string>
                {
                    {
                        "Message", JsonConvert.SerializeObject(message)
                    }
                };
                Crashes.TrackError(exception, properties);
            }
        }
    }
}
