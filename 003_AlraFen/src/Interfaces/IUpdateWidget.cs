/*
 * Home-screen widget contract: add a chosen widget, refresh days left, picture and colour, show
 * toasts, and report whether it is in use.
 */
namespace AlraFen.Interfaces
{
    public interface IUpdateWidget
    {
        void AddWidgetToHomeScreen(string usersWigetChoice);
        void UpdateDaysLeft();
        void UpdateBackgroundPicture();
        void UpdateWidgetColor();
        void CheckForUpdate();
        void CreateFormattedToast(string toastMessage);
        bool WidgetIsInUse();
    }
}
