/*
 * Turns the parts of a HyperlinkLabel's text into tappable links on Android. On attach, the
 * renderer moves its PropertyChanged subscription from the old element to the new one, and a
 * change to RawText renders the label again. SetText gets the display text and a list of links
 * from the element, then adds each link with Linkify. A match filter accepts only the occurrence
 * at the link's recorded start, and a transform filter swaps in the link's target.
 */
using Android.Content;
using Java.Lang;
using Java.Util.Regex;
using AlraFen.CustomControls;
using AlraFen.Droid.Renderers;

using System.ComponentModel;
using Android.Text.Util;
using Android.Text.Method;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Java.Lang;

[assembly: ExportRenderer(typeof(HyperlinkLabel), typeof(HyperlinkLabelRenderer))]
namespace AlraFen.Droid.Renderers 
{
    public class HyperlinkLabelRenderer : LabelRenderer
    {
        public HyperlinkLabelRenderer(Context context) : base(context)
        {
            AutoPackage = false;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            // Moving the handler from the old element stops it from being rendered again when that
            // element changes.
            if (e.NewElement != e.OldElement)
            {
                if (e.OldElement != null)
                {
                    e.OldElement.PropertyChanged -= this.Element_PropertyChanged;
                }

                if (e.NewElement != null)
                {
                    e.NewElement.PropertyChanged += this.Element_PropertyChanged;
                }
            }

            this.SetText();
        }

        private void SetText()
        {
            if (this.Element is HyperlinkLabel element)
            {
                if (element != null)
                {
                    // Each returned link carries its visible text, its start offset in value, and
                    // its target.
                    var value = element.GetText(out var hyperlinkLabelLinks);
                    this.Control.Text = value;

                    if (value != null)
                    {
                        // Example: in "See docs and docs", a link with Start 13 matches "docs" at
                        // offsets 4 and 13, but the match filter accepts only the second. The
                        // movement method is set only when there is a link, which makes the link
                        // spans respond to taps.
                        foreach (var link in hyperlinkLabelLinks)
                        {
                            // The link text is quoted before compiling, so characters such as "." or
                            // "(" match literally.
                            Pattern pattern = Pattern.Compile(Pattern.Quote(link.Text));
                            // The empty scheme adds no prefix, so the transform filter's result is
                            // used as the target unchanged.
                            Linkify.AddLinks(this.Control, pattern, "", new CustomMatchFilter(link.Start), new CustomTransformFilter(link.Link));

                            this.Control.MovementMethod = LinkMovementMethod.Instance;
                        }
                    }
                }
            }
        }


        private void Element_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == HyperlinkLabel.RawTextProperty.PropertyName)
            {
                this.SetText();
            }
        }
    }


    public class CustomTransformFilter : Object, Linkify.ITransformFilter
    {
        private readonly string url;

        public CustomTransformFilter(string url)
        {
            this.url = url;
        }

        /// <summary>
        /// Ignores both the match and the URL Linkify suggests, and always returns the target given
        /// at construction.
        /// </summary>
        public string TransformUrl(Matcher match, string url)
        {
            return this.url;
        }
    }

    public class CustomMatchFilter : Object, Linkify.IMatchFilter
    {
        private readonly int start;

        public CustomMatchFilter(int start)
        {
            this.start = start;
        }

        /// <summary>
        /// Accepts a match only if it begins exactly at the stored offset, so repeated link text is
        /// linked once.
        /// </summary>
        public bool AcceptMatch(ICharSequence s, int start, int end)
        {
            return start == this.start;
        }
    }
}
