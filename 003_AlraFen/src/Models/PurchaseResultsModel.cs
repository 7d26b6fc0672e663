/*
 * Carries a purchase outcome flag plus dialog title and message text.
 */
namespace AlraFen.Models
{
    public class PurchaseResultsModel
    {
        public bool Purchased { get; set; }
        public string ResponseDialogMessage { get; set; }
        public string ResponseDialogTitle { get; set; }
    }
}
