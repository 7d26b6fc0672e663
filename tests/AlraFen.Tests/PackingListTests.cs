/*
 * Drives the app's packing list through text device commands, where each `TestPhone.Do` call
 * returns the screen as text and the assertions match substrings of it. Every test starts the app
 * on a fresh device folder, then opens the list through `OpenPackingList`, which passes the "now
 * printable" notice. Tests that need premium features call `RestorePurchase` first: it records a
 * purchase with the billing plugin, restores it through the page's link, then clears the store
 * record again. The print test opens the written PDF with PdfSharpCore and collects its text
 * through `Strings`.
 */
using System.Collections.Generic;
using System.Linq;
using AlraFen.Models;
using AlraFen.TabbedPagePackingList;
using Plugin.InAppBilling;
using PdfSharpCore.Pdf.Content;
using PdfSharpCore.Pdf.Content.Objects;
using PdfSharpCore.Pdf.IO;
using Xunit;

namespace AlraFen.Tests
{
    public class PackingListTests
    {
        /// <summary>The main screen's tile opens the Essentials list; its "now printable" popup is closed.</summary>
        static string OpenPackingList()
        {
            Assert.Contains("Packing Lists Are Now Printable!", TestPhone.Do("tap Packing List"));
            // The list screen returned here is what the restart test asserts on once the notice is
            // closed.
            return TestPhone.Do("tap image ⊗");
        }

        /// <summary>A purchase recorded with the store, then restored through the page's own "Already purchased?" link.</summary>
        static void RestorePurchase(string gatedButton)
        {
            // The purchase must be on record before the gated button is tapped, so that the
            // premium prompt's "Already purchased?" link finds it.
            CrossInAppBilling.RecordPurchaseForTest("udc_app_purchase199");
            Assert.Contains("This feature is available with the premium version", TestPhone.Do("tap " + gatedButton));
            Assert.Contains("Your purchase has been reinstated.", TestPhone.Do("tap Already purchased > here"));
            // The app's features stay unlocked after this, as the later gated taps in the calling
            // tests show.
            CrossInAppBilling.RecordPurchaseForTest(null); // the store forgets it for the tests that follow
            TestPhone.Do("tap OK");
        }

        [Fact]
        public void AGroupAndAllGroupsCollapseAndExpand()
        {
            TestPhone.Start();
            OpenPackingList();
            // Collapsing one group hides only its rows: the header keeps its count of 3, and
            // Toiletries rows such as Toothpaste still show.
            var screen = TestPhone.Do("tap Medication > expanded_blue.png");
            Assert.Contains("[collapsed_blue.png] | Medication (3)", screen);
            Assert.DoesNotContain("Band-Aids", screen);
            Assert.Contains("Toothpaste", screen);

            TestPhone.Do("tap List Options");
            // Collapse All keeps each header's count, here Toiletries (13), while hiding every
            // group's items.
            screen = TestPhone.Do("tap Collapse All Groups");
            Assert.Contains("[collapsed_blue.png] | Toiletries (13)", screen);
            Assert.DoesNotContain("Toothpaste", screen);

            TestPhone.Do("tap List Options");
            // Expand All also reopens Medication, which was collapsed by itself above.
            screen = TestPhone.Do("tap Expand All Groups");
            Assert.Contains("Band-Aids", screen);
            Assert.Contains("Toothpaste", screen);
        }

        [Fact]
        public void ItemsAreAddedEditedAndDeletedThroughTheEntryPopUps()
        {
            TestPhone.Start();
            OpenPackingList();
            RestorePurchase("Add Item");

            TestPhone.Do("tap Add Item");
            TestPhone.Do("pick Select A Group Medication");
            // A name of spaces only counts as blank. Close dismisses the popup before the next
            // attempt.
            TestPhone.Do("type Item Name   ");
            Assert.Contains("the item name was blank", TestPhone.Do("tap Add Packing List Item"));
            TestPhone.Do("tap Close");

            TestPhone.Do("tap Add Item");
            TestPhone.Do("pick Select A Group Medication");
            TestPhone.Do("type Item Name band-aids");
            // Lowercase "band-aids" is rejected against the existing "Band-Aids", so the duplicate
            // check ignores case.
            Assert.Contains("\"band-aids\" already exist on the list.", TestPhone.Do("tap Add Packing List Item"));
            TestPhone.Do("tap Close");

            TestPhone.Do("tap Add Item");
            TestPhone.Do("pick Select A Group Medication");
            TestPhone.Do("type Item Name Aspirin");
            var screen = TestPhone.Do("tap Add Packing List Item");
            // The count is the 3 predefined Medication items plus Aspirin.
            Assert.Contains("Medication (4)", screen);
            Assert.Contains("| Aspirin |", screen);

            // The pencil icon on the item's row opens the edit popup. The rename replaces the item
            // rather than adding a second one.
            TestPhone.Do("tap Aspirin > image ✎");
            TestPhone.Do("type Edit Item Name Ibuprofen");
            screen = TestPhone.Do("tap Submit Edit");
            Assert.Contains("| Ibuprofen |", screen);
            Assert.DoesNotContain("Aspirin", screen);

            // The trash icon only asks for confirmation; the count drops back to 3 after Delete.
            Assert.Contains("Delete Packing Item?", TestPhone.Do("tap Ibuprofen > image 🗑"));
            screen = TestPhone.Do("tap Delete");
            Assert.Contains("Medication (3)", screen);
            Assert.DoesNotContain("Ibuprofen", screen);
        }

        [Fact]
        public void GroupsAreAddedRenamedAndDeletedThroughTheEntryPopUps()
        {
            TestPhone.Start();
            OpenPackingList();
            RestorePurchase("Add Group");

            TestPhone.Do("tap Add Group");
            TestPhone.Do("type Group Name pool gear");
            // A name that matches an existing group is refused and nothing is added.
            Assert.Contains("\"pool gear\" group already exist.", TestPhone.Do("tap Add Packing List Group"));
            TestPhone.Do("tap Close");

            TestPhone.Do("tap Add Group");
            // Submitting with no name typed gives the blank-name message.
            Assert.Contains("the group name was blank", TestPhone.Do("tap Add Packing List Group"));
            TestPhone.Do("tap Close");

            TestPhone.Do("tap Add Group");
            TestPhone.Do("type Group Name Snacks");
            // A new group starts with a count of 0.
            Assert.Contains("| Snacks (0) |", TestPhone.Do("tap Add Packing List Group"));

            // Renaming through the pencil icon keeps the group's count.
            TestPhone.Do("tap Snacks (0) > image ✎");
            TestPhone.Do("type Group Name Treats");
            var screen = TestPhone.Do("tap Submit Edit");
            Assert.Contains("| Treats (0) |", screen);
            Assert.DoesNotContain("Snacks", screen);

            // The group is collapsed before it is deleted so that the re-add below can show the
            // new group's own expanded state.
            TestPhone.Do("tap Treats (0) > expanded_blue.png");
            Assert.Contains("Delete Packing Group?", TestPhone.Do("tap Treats (0) > image 🗑"));
            Assert.DoesNotContain("Treats", TestPhone.Do("tap Delete"));

            TestPhone.Do("tap Add Group"); // added again, the group collapsed before its delete opens expanded
            TestPhone.Do("type Group Name Treats");
            Assert.Contains("[expanded_blue.png] | Treats (0) |", TestPhone.Do("tap Add Packing List Group"));
        }

        [Fact]
        public void ACheckedItemStaysCheckedAfterARestart()
        {
            TestPhone.Start();
            OpenPackingList();
            Assert.Contains("CheckBox: on | Band-Aids", TestPhone.Do("toggle Band-Aids"));

            // Restart keeps the device folder, so the check must have been saved to it rather than
            // held only in memory.
            TestPhone.Restart();
            var screen = OpenPackingList();
            Assert.Contains("CheckBox: on | Band-Aids", screen);
            // Only the toggled item is checked; its neighbour in the same group stays off.
            Assert.Contains("CheckBox: off | Fever reducer", screen);
            Assert.Contains("CheckBox: off | Band-Aids", TestPhone.Do("tap Band-Aids")); // a tap on the row unchecks it
        }

        [Fact]
        public void ResetThisListBringsBackItsPredefinedItems()
        {
            TestPhone.Start();
            OpenPackingList();
            TestPhone.Do("tap Band-Aids > image 🗑");
            Assert.DoesNotContain("Band-Aids", TestPhone.Do("tap Delete"));

            TestPhone.Do("tap List Options");
            // Resetting this list asks for confirmation first. Delete/Reset then restores the
            // predefined items, which brings Medication back to 3.
            Assert.Contains("Delete All Packing Groups/Items For This List?", TestPhone.Do("tap Reset This List To Predefined"));
            var screen = TestPhone.Do("tap Delete/Reset");
            Assert.Contains("Medication (3)", screen);
            Assert.Contains("Band-Aids", screen);
        }

        [Fact]
        public void ResetAllListsBringsBackThePredefinedItemsOfEveryList()
        {
            TestPhone.Start();
            OpenPackingList();
            TestPhone.Do("tap Travel");
            TestPhone.Do("tap Wallet > image 🗑");
            // The item is deleted on the Travel list, so that the reset below, run from
            // Essentials, must reach another list.
            Assert.DoesNotContain("Wallet", TestPhone.Do("tap Delete"));

            TestPhone.Do("tap Essentials");
            // The printable notice is closed again after switching back to Essentials.
            TestPhone.Do("tap image ⊗");
            TestPhone.Do("tap List Options");
            TestPhone.Do("tap Reset ALL Lists To Predefined");
            TestPhone.Do("tap Delete/Reset");
            // Wallet returning on Travel shows that the reset covered lists other than the one it
            // was started from.
            Assert.Contains("| Wallet |", TestPhone.Do("tap Travel"));
        }

        [Fact]
        public void TheFreeAppWithoutCreditsOffersAnAdThatNeverFills()
        {
            TestPhone.Start();
            OpenPackingList();
            // Without a purchase or credits, Add Item offers an ad instead of the entry popup.
            Assert.Contains("[Watch A Short Ad To Add A Item]", TestPhone.Do("tap Add Item"));
            TestPhone.Do("tap Watch A Short Ad To Add A Item"); // the app waits about 30 s for the ad
            // Waiting up to 40 s covers the app's wait of about 30 s. Since no ad filled, no
            // credit is added.
            Assert.Contains("Something went wrong, please try again.", TestPhone.WaitFor("Something went wrong, please try again.", 40));
            Assert.Equal(0, AppSettings.RewardedAdPackingListCredits);
        }

        [Fact]
        public void AnAdWatchedForAnItemFromTheOptionsMenuOpensTheAddItemPopUp()
        {
            TestPhone.Start();
            OpenPackingList();
            TestPhone.Do("tap Travel");
            // Ads fill only for this test; the finally block turns filling off again for the tests
            // that follow.
            Android.Gms.Ads.MobileAds.FillForTest = true;
            AppSettings.AdTestMode = true; // the packing list's ads load only the test ad unit
            try
            {
                TestPhone.Do("tap List Options");
                Assert.Contains("[Watch A Short Ad To Add A Item]", TestPhone.Do("tap Add Item"));
                // The tap's own screen and the polled screen are joined so that both the popup and
                // the absence of any crash text are checked across the whole wait.
                var screen = TestPhone.Do("tap Watch A Short Ad To Add A Item") + TestPhone.WaitFor("Add Packing List Item", 10);
                Assert.Contains("Add Packing List Item", screen);
                Assert.DoesNotContain("crash", screen);
            }
            finally { Android.Gms.Ads.MobileAds.FillForTest = false; }
        }

        [Fact]
        public void ThePurchaseOnTheListPageIsNotPaid()
        {
            // Any purchase left on record is cleared, so the purchase flow finds none.
            CrossInAppBilling.RecordPurchaseForTest(null);
            TestPhone.Start();
            OpenPackingList();
            TestPhone.Do("tap Add Group");
            Assert.Contains("Cytera World Only", TestPhone.Do("tap Purchase Premium Version For $1.99"));
            // Continue reports no purchase, so FullApp stays false and Add Group is still gated.
            Assert.Contains("App not purchased", TestPhone.Do("tap Continue"));
            TestPhone.Do("tap OK");
            Assert.False(AppSettings.FullApp);
            Assert.Contains("This feature is available with the premium version", TestPhone.Do("tap Add Group"));
        }

        [Fact]
        public void PrintWritesThePdfOfTheChosenListsShowsItAndEmailsIt()
        {
            TestPhone.Start();
            OpenPackingList();
            RestorePurchase("image 🖨");
            // The first print asks for file permission; OK then leads to the list selection.
            Assert.Contains("needs permission to the save files", TestPhone.Do("tap image 🖨"));
            Assert.Contains("Select Lists To Print", TestPhone.Do("tap OK"));
            // Tapping Toiletries deselects it, so neither its heading nor its items are printed.
            TestPhone.Do("tap Toiletries"); // not printed
            TestPhone.Do("tap +");          // one blank checkbox a list
            // With separate pages on, each selected group gets its own page. For example, 6 groups
            // across the three lists minus Toiletries gives 5 pages.
            TestPhone.Do("toggle Place each list on separate pages");
            var screen = TestPhone.Do("tap Generate PDF");
            Assert.Contains("CountdownPackingList.pdf", screen);

            var path = PdfSettings.PackingListPdfFilePath;
            // The PDF must be written inside the test's device folder.
            Assert.StartsWith(StandIn.Phone.Folder, path);
            var pdf = PdfReader.Open(path, PdfDocumentOpenMode.Import);
            // The text comes from the text-showing operators of each page's content stream,
            // gathered across all pages.
            var text = pdf.Pages.Cast<PdfSharpCore.Pdf.PdfPage>().SelectMany(p => Strings(ContentReader.ReadContent(p))).ToList();
            Assert.Equal(PackingListService.GetAll3ListsGroupNames().Count - 1, pdf.PageCount);
            // Group headings are printed with a leading space, while items are printed without
            // one.
            Assert.Contains(" Medication", text);
            Assert.Contains("Band-Aids", text);
            Assert.Contains(" Plane", text);
            Assert.Contains("Boarding Pass", text);
            // The underscore run is the blank checkbox line that "+" added.
            Assert.Contains("______________", text);
            Assert.DoesNotContain(" Toiletries", text);
            Assert.DoesNotContain("Toothpaste", text);

            // The mail tap attaches the same file that was checked above.
            Assert.Contains("attached: " + path, TestPhone.Do("tap image ✉"));
        }

        /// <summary>The strings of the page's text-showing operators.</summary>
        static IEnumerable<string> Strings(CObject obj)
        {
            // Text strings are yielded as they are. Sequences are walked element by element, and
            // operators are walked through their operands, so a `(Band-Aids) Tj` inside a `BT …
            // ET` block yields "Band-Aids". Numbers, names and other objects yield nothing.
            if (obj is CString s)
                yield return s.Value;
            else if (obj is CSequence seq)
                for (var i = 0; i < seq.Count; i++)
                    foreach (var inner in Strings(seq[i]))
                        yield return inner;
            else if (obj is COperator op)
                foreach (var inner in Strings(op.Operands))
                    yield return inner;
        }
    }
}
