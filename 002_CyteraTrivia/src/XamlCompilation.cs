using Xamarin.Forms.Xaml;

// XamlC compiles every page of the game, those without their own attribute too.
[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
