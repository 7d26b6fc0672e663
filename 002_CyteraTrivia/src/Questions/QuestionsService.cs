/*
 * Picks questions for a new round while tracking which ones have already been shown.
 * GetNewRoundQuestions chooses the list by category and calls GetUnusedQuestions. That method
 * takes questions whose AlreadyUsed flag is false, and when too few remain it toggles every flag
 * through ResetUsedQuestions to start a new cycle. Nothing here sets AlreadyUsed on the returned
 * questions, so they stay unused unless a caller marks them.
 */
using System;
using CyteraTrivia.ExtentionMethods;
using System.Linq;
using System.Collections.Generic;
using CyteraTrivia.Enums;
using CyteraTrivia.Questions.Models;

namespace CyteraTrivia.Questions
{
    public class QuestionsService
    {
        public void ResetUsedQuestions(List<QuestionModel> questionsToReset)
        {

            foreach (var usedQuestion in questionsToReset)
            {


                // This toggles rather than clears. Used questions become unused and still-unused
                // ones become used, which keeps the leftovers already taken from being picked
                // again.
                usedQuestion.AlreadyUsed = !usedQuestion.AlreadyUsed;


            }
        }

        public List<QuestionModel> GetUnusedQuestions(List<QuestionModel> categoryQuestions, int howMany)
        {
            List<QuestionModel> firstChunkOfQuestions = new List<QuestionModel>();

            firstChunkOfQuestions = categoryQuestions.Where(w => w.AlreadyUsed == false).ToList();

            // When enough unused questions exist, a random howMany of them are returned, and
            // howMany 0 gives an empty list.
            if (firstChunkOfQuestions.Count >= howMany)
            {
                firstChunkOfQuestions.ShuffleList();
                firstChunkOfQuestions = firstChunkOfQuestions.Take(howMany).ToList();
            }
            else
            {
                //reset all questions of this category
                ResetUsedQuestions(categoryQuestions);
                // Example: 10 questions, 3 unused, howMany 5. The 3 are kept unshuffled, the
                // toggle marks them used and the other 7 unused, and 2 of those 7 are added,
                // giving 5. If howMany exceeds the list size, fewer are returned. This shuffle
                // reorders the list that was passed in.
                categoryQuestions.ShuffleList();
                firstChunkOfQuestions.AddRange(categoryQuestions.Where(w => w.AlreadyUsed == false).Take(howMany - (firstChunkOfQuestions.Count)));
            }

            return firstChunkOfQuestions;
        }


        public List<QuestionModel> GetNewRoundQuestions(GameCategoryEnum gameCategory, int howMany)
        {
            List<QuestionModel> returnList = new List<QuestionModel>();

            switch (gameCategory)
            {
                case GameCategoryEnum.Parks:

                    returnList = GetUnusedQuestions(ParksQuestions.QuestionList, howMany);

                    break;
                case GameCategoryEnum.Movies:
                    returnList = GetUnusedQuestions(MovieQuestions.QuestionList, howMany);

                    break;

                case GameCategoryEnum.AllCategories:
                    List<QuestionModel> allCat = new List<QuestionModel>();
                    // Each half uses howMany / 2 with integer division, so an odd count such as 15
                    // yields 7 + 7 = 14 questions.
                    allCat.AddRange(GetUnusedQuestions(ParksQuestions.QuestionList, howMany / 2));
                    allCat.AddRange(GetUnusedQuestions(MovieQuestions.QuestionList, howMany / 2));
                    allCat.ShuffleList();
                    returnList = allCat;
                    break;
            }

            return returnList;
        }


    }

}
