namespace CyteraTrivia.Interfaces
{
    /// <summary>
    /// Platform analytics service that MainPage asks DependencyService for; it calls no members.
    /// </summary>
    public interface IFirebaseAnalytics
    {
    }
}
