/*
 * Reads and writes a Firebase Realtime Database through one FirebaseClient, storing leaderboard
 * scores, user-submitted questions and person records. Scores live in six nodes, one for each
 * pairing of Speed or Accuracy with Movies, Parks or all categories. Each node is named after its
 * model type through nameof. GetTopScores and AddTopScore map a mode and category to that node and
 * copy the five shared fields between TopBaseModel and the node's own type.
 * GetTopScoresByTimeFrameAsync builds a ranked, date-filtered, padded leaderboard from
 * GetTopScores or from a list the caller passes in. The person methods work on a "Persons" node
 * and locate records by PersonId rather than by database key.
 */
using Firebase.Auth;
using Firebase.Database;
using Firebase.Database.Query;
using CyteraTrivia.Enums;
using CyteraTrivia.Models;
using CyteraTrivia.Questions.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CyteraTrivia.Services
{
  public class FirebaseService
  {
    FirebaseOptions firebaseOptions = new FirebaseOptions();
    /// <summary>
    /// Every query in this class is rooted at this client, so each FirebaseService instance talks
    /// to one database.
    /// </summary>
    FirebaseClient firebase = new FirebaseClient("https://trivia-scores.example/");

    /// <summary>
    /// Downloads every entry of the matching score node once through OnceAsync and projects each
    /// entry's object into a TopBaseModel, keeping the order the server returns. A mode or category
    /// outside the handled cases falls through both switches to an empty list; an unhandled
    /// combination returns empty rather than throwing.
    /// </summary>
    public async Task<List<TopBaseModel>> GetTopScores(GameCategoryEnum gameCategory, GameModeEnum gameMode)
    {
      switch (gameMode)
      {
        case GameModeEnum.Speed:
          switch (gameCategory)
          {
            case GameCategoryEnum.Movies:
              return (await firebase.Child(nameof(TopSpeedMovies)).OnceAsync<TopSpeedMovies>()).Select(item => new TopBaseModel
              {
                Name = item.Object.Name,
                Score = item.Object.Score,
                DateTicksUtc = item.Object.DateTicksUtc,
                GameCategory = item.Object.GameCategory,
                GameMode = item.Object.GameMode
              }).ToList();

            case GameCategoryEnum.Parks:
              return (await firebase.Child(nameof(TopSpeedParks)).OnceAsync<TopSpeedParks>()).Select(item => new TopBaseModel
              {
                Name = item.Object.Name,
                Score = item.Object.Score,
                DateTicksUtc = item.Object.DateTicksUtc,
                GameCategory = item.Object.GameCategory,
                GameMode = item.Object.GameMode
              }).ToList();

            case GameCategoryEnum.AllCategories:
              return (await firebase.Child(nameof(TopSpeedAll)).OnceAsync<TopSpeedAll>()).Select(item => new TopBaseModel
              {
                Name = item.Object.Name,
                Score = item.Object.Score,
                DateTicksUtc = item.Object.DateTicksUtc,
                GameCategory = item.Object.GameCategory,
                GameMode = item.Object.GameMode
              }).ToList();

            default:
              break;
          }
          break;


        case GameModeEnum.Accuracy:
          switch (gameCategory)
          {
            case GameCategoryEnum.Movies:
              return (await firebase.Child(nameof(TopAccuracyMovies)).OnceAsync<TopAccuracyMovies>()).Select(item => new TopBaseModel
              {
                Name = item.Object.Name,
                Score = item.Object.Score,
                DateTicksUtc = item.Object.DateTicksUtc,
                GameCategory = item.Object.GameCategory,
                GameMode = item.Object.GameMode
              }).ToList();

            case GameCategoryEnum.Parks:

              return (await firebase.Child(nameof(TopAccuracyParks)).OnceAsync<TopAccuracyParks>()).Select(item => new TopBaseModel
              {
                Name = item.Object.Name,
                Score = item.Object.Score,
                DateTicksUtc = item.Object.DateTicksUtc,
                GameCategory = item.Object.GameCategory,
                GameMode = item.Object.GameMode
              }).ToList();

            case GameCategoryEnum.AllCategories:
              return (await firebase.Child(nameof(TopAccuracyAll)).OnceAsync<TopAccuracyAll>()).Select(item => new TopBaseModel
              {
                Name = item.Object.Name,
                Score = item.Object.Score,
                DateTicksUtc = item.Object.DateTicksUtc,
                GameCategory = item.Object.GameCategory,
                GameMode = item.Object.GameMode
              }).ToList();

            default:
              break;
          }
          break;

        default:
          break;

      }
      return new List<TopBaseModel>();
    }

    /// <summary>
    /// PostAsync appends the score under a new server-generated key, so repeated saves of the same
    /// score create separate entries. A mode or category outside the handled cases writes nothing
    /// and raises no error. The node is chosen by the score's own GameMode and GameCategory, so
    /// those fields must be set before calling.
    /// </summary>
    public async Task AddTopScore(TopBaseModel scoreToSave)
    {
      switch (scoreToSave.GameMode)
      {
        case GameModeEnum.Speed:
          switch (scoreToSave.GameCategory)
          {
            case GameCategoryEnum.Movies:
              await firebase.Child(nameof(TopSpeedMovies)).PostAsync(new TopSpeedMovies
              {
                DateTicksUtc = scoreToSave.DateTicksUtc,
                Name = scoreToSave.Name,
                Score = scoreToSave.Score,
                GameMode = scoreToSave.GameMode,
                GameCategory = scoreToSave.GameCategory
              });
              break;

            case GameCategoryEnum.Parks:
              await firebase.Child(nameof(TopSpeedParks)).PostAsync(new TopSpeedParks
              {
                DateTicksUtc = scoreToSave.DateTicksUtc,
                Name = scoreToSave.Name,
                Score = scoreToSave.Score,
                GameMode = scoreToSave.GameMode,
                GameCategory = scoreToSave.GameCategory
              });
              break;

            case GameCategoryEnum.AllCategories:
              await firebase.Child(nameof(TopSpeedAll)).PostAsync(new TopSpeedAll
              {
                DateTicksUtc = scoreToSave.DateTicksUtc,
                Name = scoreToSave.Name,
                Score = scoreToSave.Score,
                GameMode = scoreToSave.GameMode,
                GameCategory = scoreToSave.GameCategory
              });
              break;
          }

          break;


        case GameModeEnum.Accuracy:
          switch (scoreToSave.GameCategory)
          {
            case GameCategoryEnum.Movies:
              await firebase.Child(nameof(TopAccuracyMovies)).PostAsync(new TopAccuracyMovies
              {
                DateTicksUtc = scoreToSave.DateTicksUtc,
                Name = scoreToSave.Name,
                Score = scoreToSave.Score,
                GameMode = scoreToSave.GameMode,
                GameCategory = scoreToSave.GameCategory
              });
              break;

            case GameCategoryEnum.Parks:
              await firebase.Child(nameof(TopAccuracyParks)).PostAsync(new TopAccuracyParks
              {
                DateTicksUtc = scoreToSave.DateTicksUtc,
                Name = scoreToSave.Name,
                Score = scoreToSave.Score,
                GameMode = scoreToSave.GameMode,
                GameCategory = scoreToSave.GameCategory
              });
              break;

            case GameCategoryEnum.AllCategories:
              await firebase.Child(nameof(TopAccuracyAll)).PostAsync(new TopAccuracyAll
              {
                DateTicksUtc = scoreToSave.DateTicksUtc,
                Name = scoreToSave.Name,
                Score = scoreToSave.Score,
                GameMode = scoreToSave.GameMode,
                GameCategory = scoreToSave.GameCategory
              });
              break;
          }

          break;

        default:
          break;

      }
    }

    /// <summary>
    /// Passing topScores skips the download, so a caller can rank one fetched list several times
    /// for different time frames.
    /// </summary>
    public async Task<List<TopBaseModel>> GetTopScoresByTimeFrameAsync(GameCategoryEnum gameCategory, GameModeEnum gameMode, TimeFrameEnum timeFrame, int numberOfScoresToReturn = 0, List<TopBaseModel> topScores = null)
    {
      if (topScores is null)
      {
        topScores = await GetTopScores(gameCategory, gameMode);
      }
      // Ranks by score, highest first, and breaks ties by putting newer entries first. The filter
      // and Take below keep this order, so the result is already a leaderboard.
      topScores = topScores.OrderByDescending(ob => ob.Score).ThenByDescending(ob => ob.DateTicksUtc).ToList();
      // An unhandled time frame leaves this at tick zero, so the date filter keeps every score.
      DateTime timeFrameStart = new DateTime();
      switch (timeFrame)
      {
        case TimeFrameEnum.Week:
          // Week starts at midnight UTC seven days before today. On a Friday, for example, it
          // starts at the previous Friday 00:00.
          timeFrameStart = DateTime.UtcNow.Date.AddDays(-7);
          break;

        case TimeFrameEnum.Month:
          // Subtracting the day-of-month from today's midnight lands on the last day of the
          // previous month. On the 15th, for example, 15 days back is the last day of the prior
          // month at 00:00.
          timeFrameStart = DateTime.UtcNow.Date.AddDays(-DateTime.UtcNow.Day);
          break;

        case TimeFrameEnum.AllTime:
          // AllTime reaches back ten years from today's midnight, so any score older than that is
          // dropped.
          timeFrameStart = DateTime.UtcNow.Date.AddYears(-10);
          break;

        default:
          break;
      }

      // Stored DateTicksUtc values are compared as raw ticks against the start time. This works
      // only while scores are saved with UTC ticks, as the padding entries below are.
      topScores = topScores.Where(ts => ts.DateTicksUtc >= timeFrameStart.Ticks).ToList();

      // A positive count trims the result. Zero keeps every match, and a negative count neither
      // trims nor pads, since Count is never below a negative number.
      if (numberOfScoresToReturn > 0)
      {
        topScores = topScores.Take(numberOfScoresToReturn).ToList();
      }
      if (numberOfScoresToReturn == 0)
      {
        // Zero means "at least ten". With 3 matches and a count of 0, nothing is trimmed and 7
        // placeholder rows are added to reach 10 entries. With 14 matches, all 14 are returned.
        numberOfScoresToReturn = 10;
      }
      // Placeholders have score 0 and sit after the real scores. They are always tagged Parks and
      // Speed, whatever was requested. With a count of 5 and 8 matches, Take leaves 5 and no
      // padding is added.
      while (topScores.Count < numberOfScoresToReturn)
      {
        topScores.Add(new TopBaseModel
        {
          Name = "NoOneYet",
          GameCategory = GameCategoryEnum.Parks,
          GameMode = GameModeEnum.Speed,
          DateTicksUtc = DateTime.UtcNow.Ticks,
          Score = 0
        });
      }
      return topScores;

    }

    /// <summary>
    /// Posts the question as-is under a node named after QuestionModel, with a new server-generated
    /// key each time.
    /// </summary>
    public async Task AddNewUserTriviaQuestion(QuestionModel UserSubmittedTriviaQuestion)
    {
      await firebase.Child(nameof(QuestionModel)).PostAsync(UserSubmittedTriviaQuestion);
    }

    /// <summary>
    /// Reads the whole "Persons" node and keeps only each entry's name and id, dropping the
    /// database keys.
    /// </summary>
    public async Task<List<Person>> GetAllPersons()
    {
      return (await firebase
          .Child("Persons")
          .OnceAsync<Person>()).Select(item => new Person
          {
            Name = item.Object.Name,
            PersonId = item.Object.PersonId
          }).ToList();
    }

    /// <summary>
    /// PostAsync never checks for an existing PersonId, so calling this twice with the same id
    /// stores two records.
    /// </summary>
    public async Task AddPerson(int personId, string name)
    {
      await firebase
      .Child("Persons")
      .PostAsync(new Person() { PersonId = personId, Name = name });
    }

    /// <summary>
    /// Searching in memory over all persons returns the first record with this id, or null when
    /// none matches.
    /// </summary>
    public async Task<Person> GetPerson(int personId)
    {
      var allPersons = await GetAllPersons();
      await firebase
          .Child("Persons")
          .OnceAsync<Person>();
      return allPersons.Where(a => a.PersonId == personId).FirstOrDefault();
    }

    /// <summary>
    /// Expects a stored person with this id. FirstOrDefault gives null when none exists, and
    /// reading its Key then throws. Only the first matching entry is overwritten in place with
    /// PutAsync at its key. Any duplicates with the same id stay unchanged.
    /// </summary>
    public async Task UpdatePerson(int personId, string name)
    {
      var toUpdatePerson = (await firebase
      .Child("Persons")
      .OnceAsync<Person>()).Where(a => a.Object.PersonId == personId).FirstOrDefault();

      await firebase
          .Child("Persons")
          .Child(toUpdatePerson.Key)
          .PutAsync(new Person() { PersonId = personId, Name = name });
    }

    /// <summary>
    /// Like UpdatePerson, this looks up the first entry with this PersonId and throws when none
    /// exists. It removes only that entry, by its database key.
    /// </summary>
    public async Task DeletePerson(int personId)
    {
      var toDeletePerson = (await firebase
      .Child("Persons")
      .OnceAsync<Person>()).Where(a => a.Object.PersonId == personId).FirstOrDefault();
      await firebase.Child("Persons").Child(toDeletePerson.Key).DeleteAsync();
    }
  }
}
