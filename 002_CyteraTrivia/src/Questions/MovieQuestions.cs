/*
 * Declares a partial class whose parameterless constructor performs no initialization.
 */
namespace CyteraTrivia.Questions
{
    public partial class MovieQuestions
    {
        public MovieQuestions()
        {

        }
    }
}
