// Stand-in for ProfanityFilter.ProfanityFilter and the ProfanityFilter.Interfaces namespace: detects the
// words of a short list of common English swear words in a text (whole words, any case).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using ProfanityFilter.Interfaces;

namespace ProfanityFilter.Interfaces
{
    public interface IProfanityFilter
    {
        ReadOnlyCollection<string> DetectAllProfanities(string sentence);
    }
}

namespace ProfanityFilter
{
    public class ProfanityFilter : IProfanityFilter
    {
        static readonly string[] words = ("arse arsehole ass asshole bastard bitch bloody bollocks bullshit crap cunt damn dick "
            + "dickhead douche fuck fucker fucking goddamn motherfucker piss prick pussy shit shitty slut twat wanker whore").Split(' ');

        /// <summary>The list's words found in the text as whole words, in lower case, each once.</summary>
        public ReadOnlyCollection<string> DetectAllProfanities(string sentence)
        {
            var found = Regex.Matches(sentence ?? "", "[A-Za-z]+").Cast<Match>().Select(m => m.Value.ToLowerInvariant())
                .Where(w => words.Contains(w)).Distinct().ToList();
            return found.AsReadOnly();
        }
    }
}
