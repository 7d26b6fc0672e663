/*
 * Shared shape of a scored entry: a name, a score, a UTC time stored as ticks, a category and a
 * mode. Six subclasses add no members and differ only as separate types.
 */
using CyteraTrivia.Enums;
using CyteraTrivia.Questions.Models;

namespace CyteraTrivia.Models
{
    public class TopBaseModel
    {
        public string Name { get; set; }
        public double Score { get; set; }
        public long DateTicksUtc { get; set; }
        public GameCategoryEnum GameCategory { get; set; }
        public GameModeEnum GameMode { get; set; }

    }

    public class TopSpeedMovies : TopBaseModel
    {
    }

    public class TopSpeedParks : TopBaseModel
    {
    }

    public class TopSpeedAll : TopBaseModel
    {
    }

    public class TopAccuracyMovies : TopBaseModel
    {
    }

    public class TopAccuracyParks : TopBaseModel
    {
    }

    public class TopAccuracyAll : TopBaseModel
    {
    }
}
