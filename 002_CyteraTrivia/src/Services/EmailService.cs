/*
 * Opens the device's email composer with a prefilled message for four contact actions. The four
 * actions differ only in subject text and share one recipient list. Each public helper builds its
 * subject through BuildAppSpecificSubject and passes it to SendEmail with an empty body. SendEmail
 * fills a plain-text EmailMessage and hands it to Xamarin.Essentials Email.ComposeAsync, which
 * shows the composer rather than sending silently.
 */
using CyteraTrivia.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using static CyteraTrivia.Models.AppSettings;

namespace CyteraTrivia.Services
{
  public static class EmailService
  {
    public static async Task SendTriviaContactDeveloperEmail()
    {
      string subjectText = "Contact Developer";
      List<string> emailRecipientAddresses = new List<string> {
        "contact@trivia-app.example"
      };
      await SendEmail(BuildAppSpecificSubject(subjectText), "", emailRecipientAddresses);
    }

    public static async Task SendTriviaContactMeEmail()
    {
      string subjectText = "Contact Me";
      var emailRecipientAddresses = new List<string> {
        "contact@trivia-app.example"
      };
      await SendEmail(BuildAppSpecificSubject(subjectText), "", emailRecipientAddresses);
    }

    public static async Task SendTriviaAskAQuestionEmail()
    {
      string subjectText = "Question";
      var emailRecipientAddresses = new List<string> {
        "contact@trivia-app.example"
      };
      await SendEmail(BuildAppSpecificSubject(subjectText), "", emailRecipientAddresses);
    }

    public static async Task SendTriviaAppHelpEmail()
    {
      string subjectText = "App Help";
      var emailRecipientAddresses = new List<string> {
        "contact@trivia-app.example"
      };
      await SendEmail(BuildAppSpecificSubject(subjectText), "", emailRecipientAddresses);
    }

    /// <summary>
    /// The subject is the app name, a space, then the subject text, runtime platform and version
    /// name wrapped by WrapInParentheses. For "Question" on Android, this gives the app name
    /// followed by "(Question Android &lt;version&gt;)" when FullApp is true.
    /// </summary>
    private static string BuildAppSpecificSubject(string subjectText) => CurrentAppNameText + " " + WrapInParentheses($"{subjectText} {Device.RuntimePlatform} {ApplicationApkVersionNameText}");

    /// <summary>
    /// Exceptions raised while filling or composing the message are caught here, including
    /// FeatureNotSupportedException, so callers awaiting this method see no error.
    /// </summary>
    public static async Task SendEmail(string subject, string body, List<string> recipients)
    {
      var message = new EmailMessage();
      try
      {
        message.Subject = subject;
        message.Body = body;
        message.To = recipients;
        message.BodyFormat = EmailBodyFormat.PlainText;
        await Xamarin.Essentials.Email.ComposeAsync(message);
      }
      catch (FeatureNotSupportedException feature)
      {
        var properties = new Dictionary<string, string> { { "Message", JsonConvert.SerializeObject(message) } };
      }
      catch (Exception ex)
      {
        var properties = new Dictionary<string, string> { { "Message", JsonConvert.SerializeObject(message) } };
      }
    }

    private static string WrapInParentheses(string stringToWrap)
    {
      // With FullApp true the text becomes "(x)", and with false it becomes "((x))", so the
      // parenthesis count marks which build sent the email.
      var leftParens = (FullApp) ? "(" : "((";
      var rightParens = (FullApp) ? ")" : "))";
      return leftParens + stringToWrap + rightParens;
    }
  }
}
