// Stand-in for Syncfusion's SfLinearProgressBar (Syncfusion.SfProgressBar.XForms): a plain Forms
// ProgressBar showing Progress out of Maximum in ProgressColor. Not the real library.
using Xamarin.Forms;

namespace Syncfusion.SfProgressBar.XForms
{
    public class SfLinearProgressBar : ContentView
    {
        public static readonly BindableProperty ProgressProperty = Prop("Progress", typeof(double), 0d);
        public static readonly BindableProperty MaximumProperty = Prop("Maximum", typeof(double), 100d);
        public static readonly BindableProperty ProgressColorProperty = Prop("ProgressColor", typeof(Color), Color.Default);

        static BindableProperty Prop(string name, System.Type type, object def) =>
            BindableProperty.Create(name, type, typeof(SfLinearProgressBar), def, propertyChanged: (b, o, n) => ((SfLinearProgressBar)b).Show());

        public double Progress { get => (double)GetValue(ProgressProperty); set => SetValue(ProgressProperty, value); }
        public double Maximum { get => (double)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
        public Color ProgressColor { get => (Color)GetValue(ProgressColorProperty); set => SetValue(ProgressColorProperty, value); }

        readonly ProgressBar bar = new ProgressBar();

        public SfLinearProgressBar() { Content = bar; }

        void Show()
        {
            // There is no Minimum here, so progress is measured from zero, unlike Syncfusion,
            // which measures from Minimum.
            bar.Progress = Maximum > 0 ? Progress / Maximum : 0;
            bar.ProgressColor = ProgressColor;
        }
    }
}
