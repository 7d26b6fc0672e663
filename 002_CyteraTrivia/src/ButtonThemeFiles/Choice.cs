/*
 * Holds one answer option's display text in its Name property.
 */
namespace CyteraTrivia.ButtonThemeFiles
{
    public class Choice
    {
        public string Name { get; set; }
    }
}
