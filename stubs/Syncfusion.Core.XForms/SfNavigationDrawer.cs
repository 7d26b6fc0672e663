// Stand-in for Syncfusion's SfNavigationDrawer (Syncfusion.SfNavigationDrawer.XForms): a plain Forms Grid
// showing ContentView, or, while the drawer is open, DrawerHeaderView and DrawerContentView with the page
// beside them, where a tap closes the drawer and reaches nothing on the page. Not the real library.
using Xamarin.Forms;

namespace Syncfusion.SfNavigationDrawer.XForms
{
    public class SfNavigationDrawer : Grid
    {
        public static readonly BindableProperty IsOpenProperty = Prop("IsOpen", typeof(bool), false);
        public static readonly BindableProperty ContentViewProperty = Prop("ContentView", typeof(View), null);
        public static readonly BindableProperty DrawerHeaderViewProperty = Prop("DrawerHeaderView", typeof(View), null);
        public static readonly BindableProperty DrawerContentViewProperty = Prop("DrawerContentView", typeof(View), null);

        // the dimmed page beside the open drawer: its content lets touches through to it, and a tap on it closes the drawer
        readonly ContentView shade = new ContentView(), page = new ContentView { InputTransparent = true };
        readonly TapGestureRecognizer close = new TapGestureRecognizer();

        public SfNavigationDrawer()
        {
            close.Tapped += (s, e) => IsOpen = false;
            shade.Content = page;
        }

        static BindableProperty Prop(string name, System.Type type, object def) =>
            BindableProperty.Create(name, type, typeof(SfNavigationDrawer), def, propertyChanged: (b, o, n) => ((SfNavigationDrawer)b).Show());

        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
        public View ContentView { get => (View)GetValue(ContentViewProperty); set => SetValue(ContentViewProperty, value); }
        public View DrawerHeaderView { get => (View)GetValue(DrawerHeaderViewProperty); set => SetValue(DrawerHeaderViewProperty, value); }
        public View DrawerContentView { get => (View)GetValue(DrawerContentViewProperty); set => SetValue(DrawerContentViewProperty, value); }

        public void ToggleDrawer() => IsOpen = !IsOpen;

        void Show()
        {
            Children.Clear();
            page.Content = null;
            shade.GestureRecognizers.Clear();
            if (IsOpen)
            {
                page.Content = ContentView;
                shade.GestureRecognizers.Add(close);
            }
            var shown = IsOpen ? new View[] { new Label { Text = "-- drawer --" }, DrawerHeaderView, DrawerContentView, new Label { Text = "-- beside the drawer (a tap closes it) --" }, shade } : new[] { ContentView };
            foreach (var view in shown)
                if (view != null)
                {
                    Children.Add(view);
                    SetRow(view, Children.Count - 1);
                }
        }
    }
}
