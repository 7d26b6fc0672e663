/*
 * Holds one question with its choices, answer and scoring. It raises PropertyChanged for the
 * choices, correct answer, points and question-type flags, while other properties change silently.
 * Whether a question is already used is not kept in memory. Instead it is read and written through
 * AppSettingsService on each access, under a key built from CategoryString and Id.
 */
using CyteraTrivia.ButtonThemeFiles;
using CyteraTrivia.Services;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace CyteraTrivia.Questions.Models
{
    public class QuestionModel : INotifyPropertyChanged
    {
        public int Id { get; set; }
        public string Question { get; set; }
        public string QuestionImage { get; set; }
        private ObservableCollection<Choice> _choices;
        public ObservableCollection<Choice> Choices { get { return _choices; } set { _choices = value; OnPropertyChanged("Choices"); } }
        public string _correctAnswer;
        public string CorrectAnswer { get { return _correctAnswer; } set { _correctAnswer = value; OnPropertyChanged("CorrectAnswer"); } }
        public string CorrectAnswerClarification { get; set; }
        public bool? AnsweredCorrect { get; set; }
        public string SelectedChoice { get; set; }

        /// <summary>
        /// Each question is worth 30 points unless this is set otherwise.
        /// </summary>
        private double points = 30;
        public double Points { get { return points; } set { points = value; OnPropertyChanged("Points"); } }
        public string QuestionContributedBy { get; set; }



        private bool _IsMutipleChoiceQuestion;
        public bool IsMutipleChoiceQuestion { get { return _IsMutipleChoiceQuestion; } set { _IsMutipleChoiceQuestion = value; OnPropertyChanged("IsMutipleChoiceQuestion"); } }

        private bool _IsTueOrFalseQuestion;
        public bool IsTueOrFalseQuestion { get { return _IsTueOrFalseQuestion; } set { _IsTueOrFalseQuestion = value; OnPropertyChanged("IsTueOrFalseQuestion"); } }

        /// <summary>
        /// Set this before AlreadyUsed is read or written, because it is part of the key: "Parks"
        /// with Id 7 gives "AlreadyUsedParks7". With the default empty string, questions that share
        /// an Id also share one flag.
        /// </summary>
        public string CategoryString = "";

        public bool AlreadyUsed
        {
            get { return AppSettingsService.GetBool("AlreadyUsed" + CategoryString + Id.ToString()); }
            set { AppSettingsService.SetBool("AlreadyUsed" + CategoryString + Id.ToString(), value); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
    }





}
