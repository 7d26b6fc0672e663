/*
 * Content page, compiled from XAML, whose bindings read from a new AppSettingsModel.
 */
namespace AlraFen.TabbedPageEnvVariables {
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	
	[global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class XamarinEnvVariablesPage : global::Xamarin.Forms.ContentPage {
		
		public XamarinEnvVariablesPage() {
			this.InitializeComponent();
			// Each constructed page gets its own new model instance as the source for its XAML
			// bindings.
			this.BindingContext = new global::AlraFen.Models.AppSettingsModel();
		}
	}
}
