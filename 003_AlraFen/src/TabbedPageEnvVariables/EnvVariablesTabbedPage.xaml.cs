/*
 * Builds a tabbed page with two child pages as tabs, added in code once the XAML content has
 * loaded.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlraFen.TabbedPageEnvVariables
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class EnvVariablesTabbedPage : TabbedPage
  {
    public EnvVariablesTabbedPage()
    {
      InitializeComponent();

      // Tabs appear in the order added here, after any declared in the XAML.
      Children.Add(new AndroidEnvVariablesPage());
      Children.Add(new XamarinEnvVariablesPage());

    }
  }
}
