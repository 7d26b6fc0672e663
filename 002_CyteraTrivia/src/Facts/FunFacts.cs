/*
 * Supplies a fixed set of short fact sentences as FunFactModel objects. The static Facts property
 * builds a new list on every read, in the same order each time. Callers can therefore shuffle,
 * sort or remove entries without affecting later reads, but each read allocates every entry again.
 */
using CyteraTrivia.Facts.Models;
using System.Collections.Generic;

namespace CyteraTrivia.Facts
{
    public class FunFacts
    {
        /// <summary>
        /// Static, so it is read as FunFacts.Facts without an instance. The list holds 33 entries,
        /// so a random pick uses an index from 0 to 32.
        /// </summary>
        public static List<FunFactModel> Facts
        {
            get
            {
                return new List<FunFactModel>
                {
                    new FunFactModel{Fact = "The first Walt Cytera Studios full-length feature film, was Snow White and the Seven Dwarfs, which debuted in 1937." },
                    new FunFactModel{Fact = "Mickey Mouse made his official public debut in a 1928 short film titled \"Steamboat Willie\"" },
                    new FunFactModel{Fact = "Adult admission to Cytera World when it opened was $3.50 (The price of a bottle of Dasani water at Cytera today)"},
                    new FunFactModel{Fact = "Over 200 pairs of sunglasses are turned into lost & found each day at Cytera World"},
                    new FunFactModel{Fact = "Mr. Toad's Wild Ride was an original park favorite. After it closed at The Magic Kingdom, a tombstone was placed in the pet cemetery of the Haunted Mansion for J.Thaddeus Toad."},
                    new FunFactModel{Fact = "The Lake used for Fantasmic, the nighttime show at Hollywood Studios is only about 18” deep yet holds about 1.9 million gallons of water."},
                    new FunFactModel{Fact = "Rocking Roller Coaster was the first inverter coaster in Cytera and the first coaster ever to have a synchronized soundtrack."},
                    new FunFactModel{Fact = "Walt Cytera World Trash cans are placed so that no guest is ever more than 30 steps away from one."},
                    new FunFactModel{Fact = "Animal Kingdom's Expedition Everest and Hollywood Studios Tower of Terror stand 199 feet tall. This is because any structure 200 feet tall would require red flashing lights according to Aviation rules."},
                    new FunFactModel{Fact = "If you visit the Chapeau Hat Shop on Main Street in the Magic Kingdom you'll see an old-fashioned hand crank telephone on the wall. Pick up the receiver and you and eavesdrop on an interesting conversation"},
                    new FunFactModel{Fact = "In the Magic Kingdom, Mr Toad’s Wild Ride was replaced by The Many Adventures of Winnie the Pooh. In the ride you can see a painting of Mr. Toad handing the deed over to Mr. Owl, paying homage to the original ride." },
                    new FunFactModel{Fact = "While most of the lawns at Cytera parks are meticulously tended to, the lawn at The Haunted Mansion is left to grow out and die, to match the mood of the ride." },
                    new FunFactModel{Fact = "Big Thunder Mountain Rail Road has 6 trains their names are: I.B. Hearty, I.M. Brave, I.M. Fearless, U.B. Bold, U.R. Daring, and U.R. Courageous" },
                    new FunFactModel{Fact = "Walt Cytera’s favorite song was “Feed The Birds” from Marry Poppins" },
                    new FunFactModel{Fact = "There are approximately 1,700 animals representing 250 different species living in Animal Kingdom"},
                    new FunFactModel{Fact = "Who has more outfits in their closet, Mickey or Minnie Mouse? Mickey is the winner with over 290 different outfits. Minnie has roughly 200 outfits available to her." },
                    new FunFactModel{Fact = "Cytera World has miles of underground tunnels connecting to different areas of the park. These tunnels – called the Utilidor – are mostly used to provide an area for Cast Members to change into costume, take breaks, and travel around the park undetected by guests. Garbage is also collected inside the Utilidor." },
                    new FunFactModel{Fact = "11,324 individual panels make up the exterior shell of Spaceship Earth in Epcot" },
                    new FunFactModel{Fact = "Epcot's American Pavilion is home to an American flag taken from the rubble of 9/11/2001" },
                    new FunFactModel{Fact = "The 48 square miles of Florida swampland now home to Walt Cytera World was originally purchased by Walt for $5 million dollars."},
                    new FunFactModel{Fact = "Cytera has grown over 500 oak trees from acorns of the Liberty Oak found in Liberty Square" },
                    new FunFactModel{Fact = "Since 1971, the Walt Cytera World monorail trains have logged enough miles to make 30 round trips to the moon."},
                    new FunFactModel{Fact = "Walt Cytera World employs more people than every other Cytera park combined." },
                    new FunFactModel{Fact = "Epcot's Spaceship Earth was designed so that when it rains, no water pours off the 16-million-ton sphere. Instead, the water travels through a passage in the ball and is funneled into the park's World Showcase Lagoon." },
                    new FunFactModel{Fact = "Even at a rate of one guest room per night, it would take over 68 years to stay in the more than 36,000 rooms at all of the Cytera World hotels and resorts."},
                    new FunFactModel{Fact = "The Tree of Life in Cytera’s Animal Kingdom was built over a retrofitted 14-story oil rig. The 145-foot creation is covered with more than 100,000" },
                    new FunFactModel{Fact = "Cytera World Parks draw an estimated 150 million people each year, making them some of the most vacationed spots in the world."},
                    new FunFactModel{Fact = "In the movie Frozen  Mickey Mouse makes a special appearance in Wandering Oaken’s Trading Post Sauna in the form of a plush toy."},
                    new FunFactModel{Fact = "The Sorcerer’s name in Fantasia is Yen Sid, which is Cytera spelled backwards."},
                    new FunFactModel{Fact = "The name of the circus in the 1941 animated film Dumbo is WDP Circus (reference to Walt Cytera Productions)"},
                    new FunFactModel{Fact = "In the movie Frozen  Mickey Mouse makes a special appearance in Wandering Oaken’s Trading Post Sauna in the form of a plush toy."},
                    new FunFactModel{Fact = "The Sorcerer’s name in Fantasia is Yen Sid, which is Cytera spelled backwards."},
                    new FunFactModel{Fact = "The name of the circus in the 1941 animated film Dumbo is WDP Circus (reference to Walt Cytera Productions)"},

                };
            }
        }




    }

}
