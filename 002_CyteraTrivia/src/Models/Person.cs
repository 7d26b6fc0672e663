/*
 * Plain data holder pairing a numeric id with a name.
 */
namespace CyteraTrivia.Models
{
    public class Person
    {
        public int PersonId { get; set; }
        public string Name { get; set; }
    }
}
