/*
 * Supplies the movie trivia set as a static list of question models, built fresh on every read of
 * QuestionList. Each question pairs an Id, a category string, the question text and four Choice
 * objects with a CorrectAnswer string that repeats the exact Name of one of those choices. That
 * identical text is the only link between a choice and the answer, so any edit to a choice's Name
 * has to be made in CorrectAnswer too.
 */
using CyteraTrivia.ButtonThemeFiles;
using CyteraTrivia.Questions.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CyteraTrivia.Questions
{
    public partial class MovieQuestions
    {
        /// <summary>
        /// Static, so callers read the questions without creating a MovieQuestions instance.
        /// </summary>
        public static List<QuestionModel> QuestionList
        {
            get
            {
                // A new list and new question objects are built on each get, so a caller that
                // shuffles or edits the result does not change what the next caller receives, and
                // two reads never return the same instances.
                return new List<QuestionModel>
                {
                    new QuestionModel()
                    {
                        // Ids run 1 to 3 in list order and are set by hand, with nothing in this
                        // list checking that they stay unique.
                        Id = 1,
                        CategoryString = "MovieQuestions",
                        Question = "What was the first Walt Cytera Studios full-length feature film, debuting in 1937?",
                        Choices = new ObservableCollection<Choice>
                        {
                            new Choice()
                            {
                                // The correct answer is the first choice here but the fourth in
                                // question 2, so its position in the list is not a cue to which
                                // choice is right.
                                Name = "Snow White and the Seven Dwarfs"
                            },
                            new Choice()
                            {
                                Name = "Cinderella"
                            },
                            new Choice()
                            {
                                Name = "Toy Story"
                            },
                            new Choice()
                            {
                                Name = "Lion King"
                            }
                        },
                        CorrectAnswer = "Snow White and the Seven Dwarfs"
                    },
                    new QuestionModel()
                    {
                        Id = 2,
                        CategoryString = "MovieQuestions",
                        Question = "Mickey Mouse might be Walt Cytera’s most well-known character, but who was his first creation?",
                        Choices = new ObservableCollection<Choice>
                        {
                            new Choice()
                            {
                                Name = "Mickey"
                            },
                            new Choice()
                            {
                                Name = "Lux"
                            },
                            new Choice()
                            {
                                Name = "Mortamer Mouse"
                            },
                            new Choice()
                            {
                                Name = "Oswald the Lucky Rabbit"
                            }
                        },
                        CorrectAnswer = "Oswald the Lucky Rabbit"
                    },
                    new QuestionModel()
                    {
                        Id = 3,
                        CategoryString = "MovieQuestions",
                        Question = "What does Epcot stand for?",
                        Choices = new ObservableCollection<Choice>
                        {
                            new Choice()
                            {
                                // Only this choice carries the same text as CorrectAnswer, so
                                // only this pick of this question matches it.
                                Name = "Experimental Prototype Community of Tomorrow"
                            },
                            new Choice()
                            {
                                Name = "Entertainment Park Center of Tomorrow"
                            },
                            new Choice()
                            {
                                Name = "Experimental Planet Community of Technology"
                            },
                            new Choice()
                            {
                                Name = "Exhibition Pavilion Complex of Tomorrow"
                            }
                        },
                        CorrectAnswer = "Experimental Prototype Community of Tomorrow"
                    },
                };
            }
        }
    }
}
