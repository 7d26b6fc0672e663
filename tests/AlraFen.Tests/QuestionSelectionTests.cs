/*
 * Checks how `QuestionsService.GetNewRoundQuestions` picks Parks questions from the used flags. A
 * fresh device folder is set before the service is built, and every question except the first four
 * is marked used. A round of four must then take exactly those four, while a round of ten takes
 * them plus six more after every flag flips.
 */
using System;
using System.IO;
using System.Linq;
using CyteraTrivia.Enums;
using CyteraTrivia.Questions;
using StandIn;
using Xunit;

namespace AlraFen.Tests
{
    public class QuestionSelectionTests
    {
        [Fact]
        public void ARoundTakesUnusedQuestionsFirstThenFlipsTheFlagsAndFillsUp()
        {
            Environment.SetEnvironmentVariable("ALRAFEN_DEVICE_DIR", Path.Combine(Path.GetTempPath(), "alrafen-test-" + Guid.NewGuid().ToString("N")));
            Phone.Reset();
            foreach (var q in ParksQuestions.QuestionList.Skip(4)) q.AlreadyUsed = true;
            var unused = ParksQuestions.QuestionList.Take(4).Select(q => q.Id).OrderBy(id => id).ToList();
            var service = new QuestionsService();

            // Enough unused ones: the round is exactly them, and no flag changes.
            Assert.Equal(unused, service.GetNewRoundQuestions(GameCategoryEnum.Parks, 4).Select(q => q.Id).OrderBy(id => id));
            // The flags are unchanged: 36 of the 40 Parks questions are still marked used.
            Assert.Equal(36, ParksQuestions.QuestionList.Count(q => q.AlreadyUsed));

            // Too few: the 4 leftovers stay in, every flag flips, and 6 flipped-back ones fill the round.
            var round = service.GetNewRoundQuestions(GameCategoryEnum.Parks, 10).Select(q => q.Id).ToList();
            Assert.Equal(10, round.Distinct().Count());
            Assert.All(unused, id => Assert.Contains(id, round));
            // After the flip, only the four earlier leftovers stay marked used.
            Assert.All(ParksQuestions.QuestionList, q => Assert.Equal(unused.Contains(q.Id), q.AlreadyUsed));
        }
    }
}
