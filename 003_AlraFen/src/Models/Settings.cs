/*
 * Declares an empty Settings class that holds no data.
 */
namespace AlraFen.Models
{
    public class Settings
    {
    }
}
