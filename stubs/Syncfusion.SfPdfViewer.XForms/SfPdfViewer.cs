// Stand-in for Syncfusion's SfPdfViewer (Syncfusion.SfPdfViewer.XForms): a plain Forms Label showing the
// loaded document's page count and the text of its pages, read back with the served PdfSharpCore.
// Not the real library.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharpCore.Pdf.Content;
using PdfSharpCore.Pdf.Content.Objects;
using PdfSharpCore.Pdf.IO;
using Xamarin.Forms;

namespace Syncfusion.SfPdfViewer.XForms
{
    public class SfPdfViewer : ContentView
    {
        public static readonly BindableProperty IsToolbarVisibleProperty = BindableProperty.Create("IsToolbarVisible", typeof(bool), typeof(SfPdfViewer), true);
        public static readonly BindableProperty DocumentSourceProperty = BindableProperty.Create("DocumentSource", typeof(Stream), typeof(SfPdfViewer), null,
            propertyChanged: (b, o, n) => { if (n != null) ((SfPdfViewer)b).LoadDocument((Stream)n); });

        public bool IsToolbarVisible { get => (bool)GetValue(IsToolbarVisibleProperty); set => SetValue(IsToolbarVisibleProperty, value); }
        public Stream DocumentSource { get => (Stream)GetValue(DocumentSourceProperty); set => SetValue(DocumentSourceProperty, value); }

        readonly Label text = new Label();

        public SfPdfViewer() { Content = new ScrollView { Content = text }; }

        public void LoadDocument(Stream stream)
        {
            var doc = PdfReader.Open(stream, PdfDocumentOpenMode.Import);
            var lines = new List<string> { "Pages: " + doc.PageCount };
            foreach (var page in doc.Pages)
                Collect(ContentReader.ReadContent(page), lines);
            text.Text = string.Join("\n", lines);
        }

        // Each text-showing operator (Tj, TJ, ', ") gives one line of its strings.
        static void Collect(CObject obj, List<string> lines)
        {
            if (obj is COperator op && (op.OpCode.Name == "Tj" || op.OpCode.Name == "TJ" || op.OpCode.Name == "'" || op.OpCode.Name == "\""))
                lines.Add(Strings(op.Operands));
            else if (obj is CSequence seq)
                for (int i = 0; i < seq.Count; i++)
                    Collect(seq[i], lines);
        }

        // CSequence's generic enumerator is not implemented in PdfSharpCore: index it.
        static string Strings(CObject obj) =>
            obj is CString s ? s.Value : obj is CSequence seq ? string.Concat(Enumerable.Range(0, seq.Count).Select(i => Strings(seq[i]))) : "";
    }
}
