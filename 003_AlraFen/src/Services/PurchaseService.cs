using AlraFen.Models;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace AlraFen.Services
{
    public class PurchaseService
    {
        /// <summary>
        /// Set per platform and app in the constructor. On non-iOS platforms it stays null for any
        /// app not listed in the switch.
        /// </summary>
        private string productId199;
        //Make sure we let users that already purchased the 99 app to continue using it
        //and not force them to rebuy.
        private string productId99 = "udc_app_purchase";

        public PurchaseService()
        {
            // Every app on iOS shares one product id, so the switch below only applies on other
            // platforms.
            if (Device.RuntimePlatform == "iOS")
            {
                productId199 = "cttm_premium_purchase_ios199";
                return;
            }

            switch (AppSettings.CurrentAppNameEnum)
            {
                case Enums.AppNameEnum.CountdownToTheMouse:
                    productId199 = "udc_app_purchase199";
                    break;
                case Enums.AppNameEnum.CountdownToTheBeach:
                    productId199 = "beach_app_purchase199";
                    break;
                case Enums.AppNameEnum.CountdownToTheMouseKids:
                    productId199 = "cttmk_app_purchase199";
                    break;
                case Enums.AppNameEnum.UniversalStudiosCountdown:
                    productId199 = "usc_app_purchase199";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns the outcome for the caller to display. The finally block always disconnects
        /// billing and hides the indicator, including after the early returns inside try.
        /// </summary>
        public async Task<PurchaseResultsModel> PurchaseApplication(ActivityIndicator activityIndicator
            , string purchaseButtonClickedFrom = "Unknown")
        {
            //Track which button was clicked, mostly for users that are typically prompted to
            //purchase the app but was not from the button on the "Purchase" popup
            Dictionary<string, string> properties =
                       new Dictionary<string, string> {
                               {"purchaseButtonClickedFrom", purchaseButtonClickedFrom}
                       };
            // Logged before any billing work, so attempts that fail to connect are still counted.
            Analytics.TrackEvent("purchaseButtonClickedFrom", properties);

            var purchaseModel = new PurchaseResultsModel();
            var billing = CrossInAppBilling.Current;
            try
            {
                activityIndicator.IsRunning = true;
                activityIndicator.IsVisible = true;
                if (Device.RuntimePlatform == "Android")
                {
                    // On Android this restores ownership without a new purchase. WasItemPurchased
                    // opens and closes its own connection, so it has to finish before ConnectAsync
                    // below.
                    if (await WasItemPurchased())
                    {
                        SetAppToPurchased("Already Owned");
                        purchaseModel.Purchased = true;
                        purchaseModel.ResponseDialogMessage = "You already own this app, your purchase has been reinstated";
                        activityIndicator.IsRunning = false;
                        activityIndicator.IsVisible = false;
                        return purchaseModel;
                    }
                }

                var connected = await billing.ConnectAsync(ItemType.InAppPurchase);

                if (!connected)
                {
                    //we are offline or can't connect, don't try to purchase
                    purchaseModel.Purchased = false;
                    purchaseModel.ResponseDialogMessage = "Couldn't connect to billing, please try again.";
                    return purchaseModel;
                }
                // Animations have to run on the main thread.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    activityIndicator.FadeTo(0, 1500);
                });

                //try to purchase item
                var productId = productId199;
                var purchase = await CrossInAppBilling.Current.PurchaseAsync(productId, ItemType.InAppPurchase, "apppayload");
                // A null result counts as not purchased rather than as an error.
                if (purchase == null)
                {
                    //Not purchased, alert the user
                    purchaseModel.Purchased = false;
                    purchaseModel.ResponseDialogMessage = "App not purchased, continuing Ad Supported version.";
                    return purchaseModel;
                }
                SetAppToPurchased("Purchased");
                purchaseModel.Purchased = true;
                purchaseModel.ResponseDialogTitle = "Enjoy!";
                purchaseModel.ResponseDialogMessage = "Thank you for purchasing the premium version of the app!";
                return purchaseModel;
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                // If the store reports the item as already owned, the app is unlocked without a
                // new charge.
                if (purchaseEx.PurchaseError == PurchaseError.AlreadyOwned)
                {
                    SetAppToPurchased("Already Owned");
                    purchaseModel.Purchased = true;
                    purchaseModel.ResponseDialogMessage = "You already own this app, your purchase has been reinstated";
                    return purchaseModel;
                }
                else if (purchaseEx.PurchaseError == PurchaseError.UserCancelled)
                {
                    //Tried to cancel
                    purchaseModel.Purchased = false;
                    purchaseModel.ResponseDialogMessage = "Purchase Canceled!";
                    return purchaseModel;
                }
                else
                {
                    // Other billing errors show the same message as a cancel and fall through to
                    // the return after the finally block.
                    purchaseModel.Purchased = false;
                    purchaseModel.ResponseDialogMessage = "Purchase Canceled!";
                }
            }
            catch (System.Exception ex)
            {
                // Unexpected errors are reported to Crashes, and the user is asked to try again.
                Crashes.TrackError(ex);
                purchaseModel.Purchased = false;
                purchaseModel.ResponseDialogTitle = "Something went wrong";
                purchaseModel.ResponseDialogMessage = "Please try again!";
                return purchaseModel;
            }
            finally
            {
                //If something went wrong, don't block billing by staying connected, disconnect billing...
                await CrossInAppBilling.Current.DisconnectAsync();
                activityIndicator.IsRunning = false;
                activityIndicator.IsVisible = false;
            }

            // Only reached from the branch for billing errors that are neither "already owned" nor
            // "cancelled".
            return purchaseModel;
        }

        //Check to see if purchase already completed (ie. reinstall on same device)
        public async Task<bool> WasItemPurchased()
        {
            // Either product id counts as owned, but only in the Purchased state, and a match also
            // unlocks the app. A null purchase list, a failed connection or any exception all give
            // false.
            var billing = CrossInAppBilling.Current;
            try
            {
                var connected = await billing.ConnectAsync(ItemType.InAppPurchase);

                if (!connected)
                {
                    // Returning here still runs the finally block, which disconnects.
                    return false;
                }

                ////check purchases
                var purchases =
                    await billing.GetPurchasesAsync(ItemType.InAppPurchase);

                //check for null just incase
                if (purchases?.Any(p => (p.ProductId == productId199
                    || p.ProductId == productId99) && p.State == PurchaseState.Purchased) == true)
                {
                    //purchase found
                    SetAppToPurchased("Verified Purchase");
                    return true;
                }
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                // Error Occurred
                // Probably Item Unavailable, or User cancelled
                Crashes.TrackError(purchaseEx);}
            catch (System.Exception ex)
            {
                // Some other exception occurred
                Crashes.TrackError(ex);
            }
            finally
            {
                await billing.DisconnectAsync();
            }
            return false;
        }
        //Get the id of the completed purchase, if any
        public async Task<string> GetPurchaseId()
        {
            // Returns the purchase id, or "No Key Found" when nothing matches. A failed connection
            // and any exception both return "Couldn't connect", so callers cannot tell them apart.
            var billing = CrossInAppBilling.Current;
            try
            {
                var connected = await billing.ConnectAsync(ItemType.InAppPurchase);

                if (!connected)
                {
                    return "Couldn't connect";
                }

                ////check purchases
                var purchases =
                    await billing.GetPurchasesAsync(ItemType.InAppPurchase);

                // If both ids are owned, the first match is used.
                var purchase = purchases?.Where(p => (p.ProductId == productId199
                //Make sure we let users that already purchased the 99 app to continue using it
                //and not force them to rebuy.
                    || p.ProductId == productId99
                    ) && p.State == PurchaseState.Purchased).FirstOrDefault();

                if (purchase != null)
                {
                    //purchase found
                    return purchase.Id;
                }
                //Not Purchased Yet
                else
                {
                    return "No Key Found";
                }
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                // Error Occurred
                // Probably Item Unavailable, or User cancelled
                Crashes.TrackError(purchaseEx);
            }
            catch (System.Exception ex)
            {
                // Some other exception occurred
                Crashes.TrackError(ex);
            }
            finally
            {
                await billing.DisconnectAsync();
            }
            return "Couldn't connect";
        }

        /// <summary>
        /// Turning on both notification settings overrides any earlier opt-out by the user.
        /// </summary>
        public void SetAppToPurchased(string typeOfFullApp)
        {
            AppSettings.FullApp = true;
            //Assume that if the user paid, they also want to be notified of updated content.
            AppSettings.SendNotifications = true;
            AppSettings.SendVacationTips = true;
        }

        /// <summary>
        /// Always returns an empty string. The real result is the localized price stored in
        /// AppSettings.ProductId199LocalizedPrice, which stays unchanged if connecting or the query
        /// fails.
        /// </summary>
        public async Task<string> GetProductDetails()
        {
            var billing = CrossInAppBilling.Current;
            try
            {
                // You must always query you billing items from the server
                // If not, it is impossible to purchase the items
                string[] productIds = new[] { productId199};

                var connected = await billing.ConnectAsync(ItemType.InAppPurchase);

                if (!connected)
                {
                    return "";
                }

                // Returns list of all product
                var items = await billing.GetProductInfoAsync(ItemType.InAppPurchase, productIds);

                // Check to see if there was any products that matched our product ids
                foreach (var item in items)
                {
                    // Only productId199 is queried, so at most one price is expected; if several
                    // items come back, the last one wins.
                    AppSettings.ProductId199LocalizedPrice = item.LocalizedPrice;
                }
            }
            catch (InAppBillingPurchaseException)
            {
            }
            catch (System.Exception)
            {
            }
            finally
            {
                await billing.DisconnectAsync();
            }
            return "";
        }
    }
}
