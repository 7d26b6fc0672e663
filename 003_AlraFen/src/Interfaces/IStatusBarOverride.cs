/*
 * Sets the status bar colour from a hex colour string.
 */
namespace AlraFen.Interfaces
{
    public interface IStatusBarOverride
    {
        void SetColor(string hexColor);
    }
}
