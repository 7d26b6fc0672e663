/*
 * Wrapper holding one fact sentence, as listed by FunFacts.Facts.
 */
namespace CyteraTrivia.Facts.Models
{
    public class FunFactModel
    {
        public string Fact { get; set; }
    }
}
