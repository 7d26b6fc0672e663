/*
 * Holds the state of one trivia round. The question list, mode, category and current question are
 * plain fields, and the running counts are shown through formatted label properties. Each count
 * setter stores its value and raises PropertyChanged for the matching label, not for the count
 * itself, so bindings must target the labels to refresh.
 */
using CyteraTrivia.Enums;
using CyteraTrivia.Questions.Models;
using System.Collections.Generic;
using System.ComponentModel;

namespace CyteraTrivia.Models
{
    public class CurrentRoundModel : INotifyPropertyChanged
    {

        /// <summary>
        /// These are plain fields, not properties, so reassigning them raises no change
        /// notification.
        /// </summary>
        public List<QuestionModel> CurrentQuestionList;
        public GameModeEnum GameMode;
        public QuestionModel CurrentQuestion;
        public GameCategoryEnum GameCategory;

        private int _correctCount;
        private int _incorrectCount;
        private int _questionsAnsweredCount;
        private int _questionsCount;

        public string CorrectCountLabel
        {
            get
            {
                // Formatted on each read, so a CorrectCount of 4 gives "Correct (4)".
                return string.Format("Correct ({0})", CorrectCount);
            }
        }
        public int CorrectCount
        {
            get
            {
                return _correctCount;
            }
            set
            {
                _correctCount = value;
                OnPropertyChanged("CorrectCountLabel");

            }

        }

        public string IncorrectCountLabel
        {
            get
            {
                return string.Format("Incorrect ({0})", IncorrectCount);
            }
        }

        public int IncorrectCount
        {
            get
            {
                return _incorrectCount;
            }
            set
            {
                _incorrectCount = value;
                OnPropertyChanged("IncorrectCountLabel");

            }

        }


        public string QuestionsAnsweredCountLabel
        {
            get
            {
                // Both counts feed this label, which is why both setters notify its name. For
                // example, 3 answered of 10 gives "Question (3/10)".
                return string.Format("Question ({0}/{1})", QuestionsAnsweredCount, QuestionsCount);
            }
        }

        public int QuestionsAnsweredCount
        {
            get
            {

                return _questionsAnsweredCount;

            }
            set
            {
                _questionsAnsweredCount = value;
                OnPropertyChanged("QuestionsAnsweredCountLabel");

            }
        }

        public int QuestionsCount
        {
            get
            {

                return _questionsCount;

            }
            set
            {
                _questionsCount = value;
                OnPropertyChanged("QuestionsAnsweredCountLabel");

            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null check skips raising the event when nothing has subscribed.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

    }
}
