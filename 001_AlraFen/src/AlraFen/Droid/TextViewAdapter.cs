/*
 * A BaseAdapter that reports no items: Count, GetItemId and GetItem return 0, 0 and null. GetView
 * fills a new or recycled TextView with fixed text.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using String = Java.Lang.String;

namespace AlraFen.Droid
{
    public class TextViewAdapter : BaseAdapter
    {
        private Context context;
        public TextViewAdapter(Context ch)
        {
            context = ch;
        }

        /**Return the count of the data list**/
        public override int Count
        {
            get
            {
                return 0;
            }
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        // create a new TextView and set the text  
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            TextView textView;

            if (convertView == null)
            {
                // if it's not recycled, initialize some attributes  
                textView = new TextView(context);
                // 100 by 100 pixels with 8-pixel padding, set only on new views because recycled
                // views already carry these values.
                textView.LayoutParameters = new AbsListView.LayoutParams(100, 100);
                textView.SetPadding(8, 8, 8, 8);
            }
            else
            {
                // The recycled view must be a TextView, since the cast throws for any other view
                // type.
                textView = (TextView)convertView;
            }

            textView.Text = "TESTING";

            return textView;
        }
    }
}
