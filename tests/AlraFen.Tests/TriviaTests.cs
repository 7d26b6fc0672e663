/*
 * UI tests that drive the trivia feature through TestPhone text commands, where each Do call
 * returns the screen text after that action and the test asserts on it. OpenTrivia must run first
 * in every test, since every test starts from the category chooser it reaches. Round reads the
 * live round page so PlayRound can pick right or wrong answers for all twenty questions. Some
 * tests seed or read the score, question and person data directly through FirebaseService or
 * FirebaseClient.
 */
using System;
using System.Linq;
using CyteraTrivia;
using CyteraTrivia.Enums;
using CyteraTrivia.Facts;
using CyteraTrivia.Interfaces;
using CyteraTrivia.Models;
using CyteraTrivia.Questions.Models;
using CyteraTrivia.Services;
using Firebase.Database;
using StandIn;
using Xamarin.Forms;
using Xunit;

namespace AlraFen.Tests
{
    public class TriviaTests
    {
        /// <summary>The app started, the Trivia tile tapped, the welcome message closed and the drawer it opens closed by its Email Developer entry.</summary>
        static void OpenTrivia()
        {
            TestPhone.Start();
            Assert.Contains("Message From The Developer", TestPhone.Do("tap Trivia"));
            TestPhone.Do("tap Close");
            Assert.Contains("Choose A Category", TestPhone.Do("tap Email Developer"));
        }

        /// <summary>
        /// Single throws unless exactly one round page is shown, so this is only valid while a
        /// round is open; being a getter, it looks the page up again on every access.
        /// </summary>
        static TelvarenThemePage Round => FormsDevice.ShownPages(Application.Current).OfType<TelvarenThemePage>().Single();

        /// <summary>
        /// Matches after trimming and ignoring case, but returns the choice's own name so the tap
        /// uses the exact label on screen; a correct answer of " epcot" finds choice "Epcot" and
        /// returns "Epcot". First throws if no choice matches.
        /// </summary>
        static string Right(QuestionModel q) => q.Choices.First(c => c.Name.Trim().Equals(q.CorrectAnswer.Trim(), StringComparison.OrdinalIgnoreCase)).Name;
        /// <summary>
        /// Takes the first choice whose name differs from the matched right answer.
        /// </summary>
        static string Wrong(QuestionModel q) => q.Choices.First(c => c.Name != Right(q)).Name;

        /// <summary>
        /// Screen text joins elements with Environment.NewLine, so each line here is one shown
        /// element and tests can compare whole lines.
        /// </summary>
        static string[] Lines(string screen) => screen.Split(Environment.NewLine);

        /// <summary>Plays the round on the screen: question n is answered wrong where wrong(n); each answer's popup is checked and closed. Returns the final grade's screen.</summary>
        static string PlayRound(string screen, Func<int, bool> wrong, bool submit)
        {
            // A round is always twenty questions, and the counter is shown as "n / 20" split over
            // three lines.
            for (var n = 0; n < 20; n++)
            {
                // Read before tapping, so the expected text and correct answer belong to the
                // question on screen.
                var q = Round.CurrentRound.CurrentQuestion;
                Assert.Contains(q.Question + Environment.NewLine, screen);
                Assert.Contains((n + 1) + Environment.NewLine + "/" + Environment.NewLine + "20", screen);
                screen = TestPhone.Do("tap " + (wrong(n) ? Wrong(q) : Right(q)));
                // Accuracy rounds need an explicit Submit after choosing, while speed rounds grade
                // on the tap itself.
                if (submit)
                    screen = TestPhone.Do("tap Submit");
                Assert.Contains(wrong(n) ? "Incorrect!" : "Correct!", screen);
                if (wrong(n))
                    Assert.Contains("Correct Answer:" + Environment.NewLine + q.CorrectAnswer, screen);
                // After the twentieth question (n == 19) the round ends with Calculate Grade,
                // whose screen is returned.
                screen = TestPhone.Do(n == 19 ? "tap Calculate Grade" : "tap Next Question");
            }
            return screen;
        }

        [Fact]
        public void ACategoryAndModeOnTheStagingPageShowTheirTopThreeFromTheScoreStore()
        {
            OpenTrivia();
            var store = new FirebaseService();
            store.AddTopScore(new TopBaseModel { Name = "Ann", Score = 0.75, DateTicksUtc = DateTime.UtcNow.Ticks, GameCategory = GameCategoryEnum.Movies, GameMode = GameModeEnum.Accuracy }).Wait();
            // Dated 400 days back, so this score should only reach the All Time board, not the
            // week one.
            store.AddTopScore(new TopBaseModel { Name = "Old", Score = 0.95, DateTicksUtc = DateTime.UtcNow.AddDays(-400).Ticks, GameCategory = GameCategoryEnum.Movies, GameMode = GameModeEnum.Accuracy }).Wait();

            var screen = TestPhone.Do("tap Cytera Movies");
            Assert.Contains("Cytera Movies", screen);
            // Before a mode is chosen, the staging page shows six placeholder rows and no seeded
            // score.
            Assert.Equal(6, Lines(screen).Count(l => l == "NoOneYet(0.0)"));

            // Keeps only the lines from the Week heading on, so the first rows found are that
            // board's.
            var week = Lines(TestPhone.Do("tap Accuracy")).SkipWhile(l => l != "Week").ToList();
            // The "P" format gives the culture's percent text, e.g. 0.75 becomes "75.00%" under
            // en-US.
            string Row(string name, double score) => name + "(" + score.ToString("P") + ")";
            // Lines starting with "(" are skipped so only name rows count; Ann leads the week and
            // two placeholders fill it because Old is too old.
            Assert.Equal(new[] { Row("Ann", 0.75), Row("NoOneYet", 0), Row("NoOneYet", 0) }, week.Where(l => l.EndsWith(")") && !l.StartsWith("(")).Take(3));
            // All Time includes Old, whose 0.95 ranks above Ann's 0.75.
            Assert.Equal(new[] { Row("Old", 0.95), Row("Ann", 0.75), Row("NoOneYet", 0) }, week.SkipWhile(l => l != "All Time").Where(l => l.EndsWith(")")).Take(3));

            TestPhone.Do("back");
            Assert.Contains("All Categories" + Environment.NewLine + "Top Players", TestPhone.Do("tap All Categories"));
            TestPhone.Do("back");
            Assert.Contains("Cytera World Parks" + Environment.NewLine + "Top Players", TestPhone.Do("tap Cytera World Parks"));
        }

        [Fact]
        public void ASpeedRoundOfTwentyIsGradedByThePointsLeftAndPlaysAgain()
        {
            OpenTrivia();
            TestPhone.Do("tap Cytera World Parks");
            var screen = TestPhone.Do("tap Start Round");
            // A speed round starts with 30.0 points showing.
            Assert.Contains("30.0", screen);

            screen = PlayRound(screen, n => n == 1, submit: false);
            var questions = Round.CurrentRound.CurrentQuestionList;
            // The one wrong answer scores zero points; each right one keeps between 0.1 and 30.
            Assert.Equal(0, questions[1].Points);
            Assert.All(questions.Where(q => q != questions[1]), q => Assert.InRange(q.Points, 0.1, 30));
            // The grade is the sum of all question points formatted with one decimal, and 19 right
            // answers out of 20.
            Assert.Contains("You Scored" + Environment.NewLine + questions.Sum(q => q.Points).ToString("###0.0") + Environment.NewLine + "(19/20) Correct", screen);

            // no ad fills, so the round starts again at once; the ad came from the app's registered trivia ad
            screen = TestPhone.Do("tap Play Again");
            // Reads the page's private interstitialAd field by reflection, since the ad is not
            // reachable otherwise.
            var ad = (IInterstitialAd)typeof(TelvarenThemePage).GetField("interstitialAd", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Round);
            Assert.Equal("AlraFen.Droid.InterstitialAdRendererInAppTrivia", ad.GetType().FullName);
            Assert.False(ad.IsLoaded);
            Assert.DoesNotContain("You Scored", screen);
            Assert.Contains(Round.CurrentRound.CurrentQuestion.Question, screen);
            // Playing again starts a fresh round with no questions answered.
            Assert.Equal(0, Round.CurrentRound.QuestionsAnsweredCount);
        }

        [Fact]
        public void AnAccuracyRoundIsGradedByItsShareRightAndTheNamedScoreShowsOnTheBoards()
        {
            OpenTrivia();
            TestPhone.Do("tap Cytera World Parks");
            TestPhone.Do("tap Accuracy");
            // Questions 0 and 7 are wrong, so 18 of 20 are right and the grade is 0.9 as a
            // percent.
            var screen = PlayRound(TestPhone.Do("tap Start Round"), n => n == 0 || n == 7, submit: true);
            Assert.Contains("You Scored" + Environment.NewLine + 0.9.ToString("P") + Environment.NewLine + "(18/20) Correct", screen);

            // letters and spaces only; a swear word is taken out (and the name lowercased) when the entry is left
            Assert.Contains("entryHighScoreName: zed  " + Environment.NewLine, TestPhone.Do("type Enter Name For High Score Zed 42 crap"));
            var staging = Lines(TestPhone.Do("tap Return To Menu"));
            Assert.Equal("zed  (" + 0.9.ToString("P") + ")", staging.SkipWhile(l => l != "Week").First(l => l.EndsWith(")") && !l.StartsWith("(")));

            // The Week board is opened from the staging page's link; Month and All Time are tabs
            // on the board page.
            foreach (var timeFrame in new[] { "Week", "Month", "All Time" })
            {
                var board = Lines(timeFrame == "Week" ? TestPhone.Do("tap Tap To See More") : TestPhone.Do("tap " + timeFrame));
                Assert.Contains("Leaderboards", board);
                // The named score ranks first on each board, with placeholders below it.
                Assert.Equal(new[] { "1st", "zed  ", 0.9.ToString("P"), "2nd", "NoOneYet", 0.ToString("P") }, board.SkipWhile(l => l != "1st").Take(6));
                Assert.Equal(9, board.Count(l => l == "NoOneYet"));
                // Each board lists ten ranks, the last one "10th".
                Assert.Equal("10th", board.Reverse().First(l => l.EndsWith("th")));
            }
        }

        [Fact]
        public void QuittingARoundAsksFirst()
        {
            OpenTrivia();
            TestPhone.Do("tap Parks");
            var question = TestPhone.Do("tap Start Quick Round");
            Assert.Contains("1" + Environment.NewLine + "/" + Environment.NewLine + "20", question);

            // Back during a round asks for confirmation instead of leaving.
            Assert.Contains("Are you sure you want to quit the current round?", TestPhone.Do("back"));
            var screen = TestPhone.Do("tap Continue Playing");
            Assert.Contains(Round.CurrentRound.CurrentQuestion.Question, screen);
            // Continue Playing keeps the same question and closes the quit prompt.
            Assert.DoesNotContain("Quit Round", screen);

            Assert.Contains("Quit Round", TestPhone.Do("tap ←"));
            // The page's own ← button shows the quit option, which returns to the category
            // chooser.
            Assert.Contains("Choose A Category", TestPhone.Do("tap Quit Round"));
        }

        [Fact]
        public void FunFactsCycleWithNextFact()
        {
            OpenTrivia();
            var first = Lines(TestPhone.Do("tap Fun Facts"));
            // The shown fact is the line right after the Fun Facts heading.
            var fact = first[Array.IndexOf(first, "Fun Facts") + 1];
            var facts = FunFacts.Facts.Select(f => f.Fact).ToList();
            Assert.Contains(fact, facts);

            var seen = new[] { fact }.ToList();
            // Taps Next Fact once for each remaining fact; comparing sorted lists shows that each
            // fact appears exactly once in one cycle.
            for (var i = 1; i < facts.Count; i++)
            {
                var lines = Lines(TestPhone.Do("tap Next Fact"));
                seen.Add(lines[Array.IndexOf(lines, "Fun Facts") + 1]);
            }
            Assert.Equal(facts.OrderBy(f => f), seen.OrderBy(f => f));
            // One more tap wraps back to the first fact.
            Assert.Contains(fact, TestPhone.Do("tap Next Fact"));
        }

        [Fact]
        public void SubmittingYourOwnQuestionRefusesAnIncompleteFormAndStoresAComplete()
        {
            OpenTrivia();
            TestPhone.Do("tap Submit Your Own Question");
            var refused = TestPhone.Do("tap Submit");
            // An empty form reports both the missing category and the missing question type.
            Assert.Contains("Data Missing" + Environment.NewLine + "Please select a category" + Environment.NewLine + "Please select a question type", refused);
            TestPhone.Do("tap Close");

            TestPhone.Do("tap Parks");
            // Choosing Multiple Choice adds the fourth choice field.
            Assert.Contains("Choice 4 *", TestPhone.Do("tap Multiple Choice"));
            TestPhone.Do("type \"Question *\" Which park has the castle?");
            TestPhone.Do("type \"Correct Answer *\" Magic Kingdom");
            TestPhone.Do("type entryChoice2 Epcot");
            TestPhone.Do("type entryChoice3 Animal Kingdom");
            // With choice 4 still empty the form is refused.
            Assert.Contains("Please fill in choice 4", TestPhone.Do("tap Submit"));
            TestPhone.Do("tap Close");
            TestPhone.Do("type entryChoice4 Hollywood Studios");
            Assert.Contains("Thank You", TestPhone.Do("tap Submit"));
            Assert.Contains("Choose A Category", TestPhone.Do("tap Close"));

            // Reads the question node straight from the store; Single checks exactly one question
            // was stored.
            var stored = new FirebaseClient("https://trivia-scores.example/").Child("QuestionModel").OnceAsync<QuestionModel>().Result.Single().Object;
            Assert.Equal(("Parks", "Which park has the castle?", "Magic Kingdom", true), (stored.CategoryString, stored.Question, stored.CorrectAnswer, stored.IsMutipleChoiceQuestion));
            // The stored choices begin with the correct answer, followed by choices 2 to 4 in
            // order.
            Assert.Equal(new[] { "Magic Kingdom", "Epcot", "Animal Kingdom", "Hollywood Studios" }, stored.Choices.Select(c => c.Name));
        }

        [Fact]
        public void SixTapsOnTheVersionOpenTheDebugPanelWhosePersonsPageKeepsPersonsInTheStore()
        {
            OpenTrivia();
            // The first five taps change nothing visible; the sixth opens the debug panel.
            for (var i = 0; i < 5; i++)
                TestPhone.Do("tap Version:");
            Assert.Contains("Debugger Stuff", TestPhone.Do("tap Version:"));
            TestPhone.Do("tap Firebase");
            Assert.Contains("Please enter a numeric Id", TestPhone.Do("tap Add")); // an empty Id adds nothing
            TestPhone.Do("answer OK");

            TestPhone.Do("type Id 7");
            TestPhone.Do("type Name Ann");
            Assert.Contains("Person Added Successfully", TestPhone.Do("tap Add"));
            // The persons list shows each entry as "- Name | Id".
            Assert.Contains("- Ann | 7", TestPhone.Do("answer OK"));

            TestPhone.Do("type Id 7");
            Assert.Contains("Person Retrive Successfully", TestPhone.Do("tap Retrive"));
            // Retrieving by Id fills the name field from the store.
            Assert.Contains("txtName: Ann", TestPhone.Do("answer OK"));

            TestPhone.Do("type Name Bea");
            // Update uses the Id still in its field from the retrieve, so it renames person 7.
            TestPhone.Do("tap Update");
            Assert.Contains("- Bea | 7", TestPhone.Do("answer OK"));

            TestPhone.Do("type Id 7");
            Assert.Contains("Person Deleted Successfully", TestPhone.Do("tap Delete"));
            Assert.DoesNotContain("| 7", TestPhone.Do("answer OK"));
            // After the delete the store's Persons node holds nothing.
            Assert.Empty(new FirebaseClient("https://trivia-scores.example/").Child("Persons").OnceAsync<Person>().Result);
        }

        [Fact]
        public void AMenuEntryWorksAgainWhenChosenASecondTime()
        {
            OpenTrivia();
            TestPhone.Do("tap Menu");
            // OpenTrivia already used Email Developer once, so this checks the entry still opens
            // the email step when chosen again.
            Assert.Contains("email to ", TestPhone.Do("tap Email Developer"));
        }

        [Fact]
        public void BackReturnsToTheMainScreen()
        {
            OpenTrivia();
            // Back from the category chooser leaves trivia for the main screen.
            Assert.Contains("Days To Go", TestPhone.Do("back"));
            TestPhone.Do("tap Trivia");
            // The page's ← button leads to the same main screen.
            Assert.Contains("Days To Go", TestPhone.Do("tap ←"));
        }
    }
}
