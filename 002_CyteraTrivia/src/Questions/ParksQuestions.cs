/*
 * Builds the parks trivia category as an in-memory list of QuestionModel objects, each written out
 * as an object initializer inside one static property getter. Every entry carries a sequential Id,
 * the same category string, a prompt, an ObservableCollection of Choice objects and a
 * CorrectAnswer string whose text equals the Name of exactly one of its choices. Some entries also
 * set an image name or a clarification line. No state is kept between calls: each read of the
 * property rebuilds the whole list from these literals, so there is no required call order and no
 * shared instance to guard.
 */
using CyteraTrivia.Questions.Models;

using System.Collections.Generic;
using System.Collections.ObjectModel;

using ButtonThemeFiles = CyteraTrivia.ButtonThemeFiles;

namespace CyteraTrivia.Questions
{
    /// <summary>
    /// Has no fields or instance members, only the static QuestionList property, so nothing is
    /// gained by creating an instance. Nothing here reads input, so the question set is fixed when
    /// the program is compiled.
    /// </summary>
    public class ParksQuestions
    {
        /// <summary>
        /// Getter-only static property with no backing field, so every access runs the full getter
        /// and allocates 40 new QuestionModel objects plus their Choice collections. Two reads
        /// return distinct lists: adding, removing or editing entries in one does not affect the
        /// next read. A caller that reads it repeatedly, for example in a loop, repeats all of that
        /// allocation each time.
        /// </summary>
        public static List<QuestionModel> QuestionList
        {
            get
            {
                // Entries are appended to this empty list in ascending Id order with no gaps, so a
                // question's index equals its Id minus one. For example, Id 1 sits at index 0 and
                // Id 40 at index 39. Any code that finds entries by index instead of by Id depends
                // on this order and on the Ids staying consecutive.
                List<QuestionModel> list = new List<QuestionModel>();




                // First of nine entries (Ids 1 to 9) that pair a prompt saying "this" with a
                // QuestionImage name, so the prompt only makes sense next to that picture. All
                // nine use the same four choice names in the same order, so only the prompt
                // wording, CorrectAnswer and QuestionImage tell them apart. Here CorrectAnswer
                // names the first choice, index 0.
                list.Add(
                    new QuestionModel()
                    {
                        Id = 1,
                        CategoryString = "ParksQuestions",
                        Question = "What Cytera World park  can you find this ride in?",
                        Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Magic Kingdom" } },
                            { new ButtonThemeFiles.Choice() { Name = "Epcot" } },
                            { new ButtonThemeFiles.Choice() { Name = "Animal Kingdom" } },
                            { new ButtonThemeFiles.Choice() { Name = "Hollywood Studios" } },
                        },
                        CorrectAnswer = "Magic Kingdom",
                        QuestionImage = "img_019",
                    });




                // Same four choices as Id 1 in the same order. CorrectAnswer names the second
                // choice, index 1, and the prompt again points at the picture named in
                // QuestionImage.
                list.Add(
                    new QuestionModel()
                    {
                        Id = 2,
                        CategoryString = "ParksQuestions",
                        Question = "What Cytera World park can you find this in?",
                        Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Magic Kingdom" } },
                            { new ButtonThemeFiles.Choice() { Name = "Epcot" } },
                            { new ButtonThemeFiles.Choice() { Name = "Animal Kingdom" } },
                            { new ButtonThemeFiles.Choice() { Name = "Hollywood Studios" } },
                        },
                        CorrectAnswer = "Epcot",
                        QuestionImage = "img_006",
                    });

                // Id 3 has the same correct choice (index 1) as Id 2. It differs only in the
                // prompt wording and the image name, so the two entries show different pictures
                // for the same answer.
                list.Add(new QuestionModel()
                {
                    Id = 3,
                    CategoryString = "ParksQuestions",
                    Question = "What Cytera World park can you find this ride in?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Magic Kingdom" } },
                            { new ButtonThemeFiles.Choice() { Name = "Epcot" } },
                            { new ButtonThemeFiles.Choice() { Name = "Animal Kingdom" } },
                            { new ButtonThemeFiles.Choice() { Name = "Hollywood Studios" } },
                        },
                    CorrectAnswer = "Epcot",
                    QuestionImage = "img_3066",
                });



                // Id 4 answers with index 0 and uses its own image name. CorrectAnswer is a plain
                // string, not a reference to one of the Choice objects, so renaming a choice in
                // any entry also means editing CorrectAnswer to exactly the same text.
                list.Add(new QuestionModel()
                {
                    Id = 4,
                    CategoryString = "ParksQuestions",
                    Question = "What Cytera World park can you find this ride in?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Magic Kingdom" } },
                            { new ButtonThemeFiles.Choice() { Name = "Epcot" } },
                            { new ButtonThemeFiles.Choice() { Name = "Animal Kingdom" } },
                            { new ButtonThemeFiles.Choice() { Name = "Hollywood Studios" } },
                        },
                    CorrectAnswer = "Magic Kingdom",
                    QuestionImage = "img_024",
                });



                // Id 5 asks about a roller coaster and answers with index 0 of the shared
                // four-choice set. Its image name is what separates it from Ids 1 and 4, which
                // have the same answer.
                list.Add(new QuestionModel()
                {
                    Id = 5,
                    CategoryString = "ParksQuestions",
                    Question = "What Cytera World park can you find this roller coaster in?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Magic Kingdom" } },
                            { new ButtonThemeFiles.Choice() { Name = "Epcot" } },
                            { new ButtonThemeFiles.Choice() { Name = "Animal Kingdom" } },
                            { new ButtonThemeFiles.Choice() { Name = "Hollywood Studios" } },
                        },
                    CorrectAnswer = "Magic Kingdom",
                    QuestionImage = "img_025",
                });




                // Id 6 is the only one of the image entries whose CorrectAnswer is the third
                // choice, index 2.
                list.Add(new QuestionModel()
                {
                    Id = 6,
                    CategoryString = "ParksQuestions",
                    Question = "What Cytera World park can you find this in?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Magic Kingdom" } },
                            { new ButtonThemeFiles.Choice() { Name = "Epcot" } },
                            { new ButtonThemeFiles.Choice() { Name = "Animal Kingdom" } },
                            { new ButtonThemeFiles.Choice() { Name = "Hollywood Studios" } },
                        },
                    CorrectAnswer = "Animal Kingdom",
                    QuestionImage = "img_029",
                });


                // Id 7 answers with index 0. Among Ids 1 to 9, five of the nine answers point at
                // that first choice: Ids 1, 4, 5, 7 and 9.
                list.Add(new QuestionModel()
                {
                    Id = 7,
                    CategoryString = "ParksQuestions",
                    Question = "What Cytera World park can you find this attraction in?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Magic Kingdom" } },
                            { new ButtonThemeFiles.Choice() { Name = "Epcot" } },
                            { new ButtonThemeFiles.Choice() { Name = "Animal Kingdom" } },
                            { new ButtonThemeFiles.Choice() { Name = "Hollywood Studios" } },
                        },
                    CorrectAnswer = "Magic Kingdom",
                    QuestionImage = "img_144",
                });




                // Id 8 is the only image entry whose answer is the fourth choice, index 3.
                list.Add(new QuestionModel()
                {
                    Id = 8,
                    CategoryString = "ParksQuestions",
                    Question = "What Cytera World park can you find this roller coaster in?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Magic Kingdom" } },
                            { new ButtonThemeFiles.Choice() { Name = "Epcot" } },
                            { new ButtonThemeFiles.Choice() { Name = "Animal Kingdom" } },
                            { new ButtonThemeFiles.Choice() { Name = "Hollywood Studios" } },
                        },
                    CorrectAnswer = "Hollywood Studios",
                    QuestionImage = "img_2032",
                });



                // Id 9 is the last entry that sets QuestionImage. From Id 10 on no entry sets it,
                // so the remaining entries keep whatever value QuestionModel gives that property
                // by default.
                list.Add(new QuestionModel()
                {
                    Id = 9,
                    CategoryString = "ParksQuestions",
                    Question = "What Cytera World park can you find this ride?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Magic Kingdom" } },
                            { new ButtonThemeFiles.Choice() { Name = "Epcot" } },
                            { new ButtonThemeFiles.Choice() { Name = "Animal Kingdom" } },
                            { new ButtonThemeFiles.Choice() { Name = "Hollywood Studios" } },
                        },
                    CorrectAnswer = "Magic Kingdom",
                    QuestionImage = "img_3061",
                });


                // Id 10 is the first entry with no image and with its own choice set. The four
                // choices differ only in the day of the month, and CorrectAnswer is the second
                // one, index 1.
                list.Add(new QuestionModel()
                {
                    Id = 10,
                    CategoryString = "ParksQuestions",
                    Question = "What date did Cytera World's Magic Kingdom Park open?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "October 16, 1971"} },
                            { new ButtonThemeFiles.Choice() { Name = "October 1, 1971" } },
                            { new ButtonThemeFiles.Choice() { Name = "October 9, 1971" } },
                            { new ButtonThemeFiles.Choice() { Name = "October 21, 1971" } },
                        },
                    CorrectAnswer = "October 1, 1971",
                });



                // Id 11 offers four year strings, and CorrectAnswer is the last one, index 3.
                // These are strings, not numbers, so any match against CorrectAnswer is a text
                // match.
                list.Add(new QuestionModel()
                {
                    Id = 11,
                    CategoryString = "ParksQuestions",
                    Question = "What year did Cytera World's Epcot Park open?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "1975"} },
                            { new ButtonThemeFiles.Choice() { Name = "1971" } },
                            { new ButtonThemeFiles.Choice() { Name = "1985" } },
                            { new ButtonThemeFiles.Choice() { Name = "1982" } },
                        },
                    CorrectAnswer = "1982"
                });


                // Id 12 is the first true/false entry, and its Choices collection holds only two
                // items. Across the list an entry therefore has either two or four choices, and
                // code that shows them sees both counts.
                list.Add(new QuestionModel()
                {
                    Id = 12,
                    CategoryString = "ParksQuestions",
                    Question = "True or False the letters in Epcot stand for Experimental Prototype Community of Tomorrow?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            {
                                new ButtonThemeFiles.Choice()
                                {
                                    // First of the two choices. CorrectAnswer below repeats this
                                    // Name exactly, so this is the correct option.
                                    Name = "True"
                                }
                            },
                            {
                                new ButtonThemeFiles.Choice()
                                {
                                    // Second choice. The expanded brace layout builds the same
                                    // single-property Choice as the one-line form used in most
                                    // entries.
                                    Name = "False"
                                }
                            }
                        },
                    CorrectAnswer = "True"
                });


                // Id 13 is another two-choice entry laid out like Id 12, with True first and used
                // as the answer.
                list.Add(new QuestionModel()
                {
                    Id = 13,
                    CategoryString = "ParksQuestions",
                    Question = "True or False Cytera World does not sell gum anywhere inside the parks?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            {
                                new ButtonThemeFiles.Choice()
                                {
                                    // First choice, and its Name matches CorrectAnswer.
                                    Name = "True"
                                }
                            },
                            {
                                new ButtonThemeFiles.Choice()
                                {
                                    // Second choice, not the answer in this entry.
                                    Name = "False"
                                }
                            }
                        },
                    CorrectAnswer = "True"
                });


                // Id 14 offers four phrase choices, and CorrectAnswer is the third, index 2. The
                // text of its first choice reappears inside the prompt of Id 15, so the two
                // entries read as a pair.
                list.Add(new QuestionModel()
                {
                    Id = 14,
                    CategoryString = "ParksQuestions",
                    Question = "What is Cytera World's official tag line?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "The Happiest Place on Earth" } },
                            { new ButtonThemeFiles.Choice() { Name = "All Dreamers Welcome" } },
                            { new ButtonThemeFiles.Choice() { Name = "The Most Magical Place on Earth" } },
                            { new ButtonThemeFiles.Choice() { Name = "Magic Awaits" } },
                        },
                    CorrectAnswer = "The Most Magical Place on Earth"
                });


                // Id 15's prompt uses escaped double quotes, which become literal quote marks in
                // the string. CorrectAnswer is the first choice, index 0.
                list.Add(new QuestionModel()
                {
                    Id = 15,
                    CategoryString = "ParksQuestions",
                    Question = "Which locations official tag line is \"The Happiest Place on Earth\"?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Disneyland" } },
                            { new ButtonThemeFiles.Choice() { Name = "Cytera World" } },
                            { new ButtonThemeFiles.Choice() { Name = "Disneyland Paris" } },
                            { new ButtonThemeFiles.Choice() { Name = "Shanghai Cytera" } },
                        },
                    CorrectAnswer = "Disneyland"
                });


                // Id 16 has two choices in True, False order, with the first as the answer. The
                // prompt contains a typographic apostrophe rather than an ASCII one, and the
                // string keeps it as written.
                list.Add(new QuestionModel()
                {
                    Id = 16,
                    CategoryString = "ParksQuestions",
                    Question = "True or False The drawbridge at Disneyland’s Sleeping Beauty Castle is a fully functioning drawbridge?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            {
                                new ButtonThemeFiles.Choice()
                                {
                                    // First choice, and its text matches CorrectAnswer.
                                    Name = "True"
                                }
                            },
                            {
                                new ButtonThemeFiles.Choice()
                                {
                                    // Second choice, not the answer here.
                                    Name = "False"
                                }
                            }
                        },
                    CorrectAnswer = "True"
                });


                // Id 17 has two choices, and the answer is the second, index 1. It is the first
                // entry to set CorrectAnswerClarification, which attaches extra text to the
                // answer. Five entries set it in all: Ids 17, 18, 22, 27 and 34.
                list.Add(new QuestionModel()
                {
                    Id = 17,
                    CategoryString = "ParksQuestions",
                    Question = "True or False The first Cytera park was located in Orlando Florida?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            {
                                new ButtonThemeFiles.Choice()
                                {
                                    // First choice, not the answer in this entry.
                                    Name = "True"
                                }
                            },
                            {
                                new ButtonThemeFiles.Choice()
                                {
                                    // Second choice, whose text matches CorrectAnswer.
                                    Name = "False"
                                }
                            }
                        },
                    CorrectAnswer = "False",
                    CorrectAnswerClarification = "Anaheim, California"
                });


                // Id 18 has four choices with the answer at index 1, plus a clarification
                // sentence. The trailing comma after the last property is allowed in a C# object
                // initializer.
                list.Add(new QuestionModel()
                {
                    Id = 18,
                    CategoryString = "ParksQuestions",
                    Question = "Which roller coaster was the first to open in the Magic Kingdom at Cytera World?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Seven Dwarfs Mine Train"} },
                            { new ButtonThemeFiles.Choice() { Name = "Space Mountain" } },
                            { new ButtonThemeFiles.Choice() { Name = "Big Thunder Mountain Railroad" } },
                            { new ButtonThemeFiles.Choice() { Name = "The Barnstormer" } },
                        },
                    CorrectAnswer = "Space Mountain",
                    CorrectAnswerClarification = "Opened on January, 1975 and is the oldest rollercoaster in the state of Florida.",
                });


                // Id 19 answers with index 1 and sets no image or clarification.
                list.Add(new QuestionModel()
                {
                    Id = 19,
                    CategoryString = "ParksQuestions",
                    Question = "Which planet do guest visit in Star Wars: Galaxy’s Edge?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Ahch-To"} },
                            { new ButtonThemeFiles.Choice() { Name = "Batuu" } },
                            { new ButtonThemeFiles.Choice() { Name = "Alderaon" } },
                            { new ButtonThemeFiles.Choice() { Name = "Corellia" } },
                        },
                    CorrectAnswer = "Batuu",
                });


                // Id 20's choices are number strings listed out of numeric order, and the answer
                // is the third, index 2. ObservableCollection keeps items in the order they are
                // written here, so they are not sorted.
                list.Add(new QuestionModel()
                {
                    Id = 20,
                    CategoryString = "ParksQuestions",
                    Question = "In Walt Cytera World’s Carousel of Progress, how many different theaters are there?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "5"} },
                            { new ButtonThemeFiles.Choice() { Name =  "4"} },
                            { new ButtonThemeFiles.Choice() { Name = "6" } },
                            { new ButtonThemeFiles.Choice() { Name = "7" } },
                        },
                    CorrectAnswer = "6",
                });


                // Id 21 uses the four park names of Ids 1 to 9 in reverse order. Its answer is the
                // last choice, index 3, which is the same text that sat at index 0 in Ids 1 to 9,
                // so position alone says nothing about which name is correct.
                list.Add(new QuestionModel()
                {
                    Id = 21,
                    CategoryString = "ParksQuestions",
                    Question = "What is the smallest park at Walt Cytera World?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Hollywood Studios"} },
                            { new ButtonThemeFiles.Choice() { Name = "Animal Kingdom"} },
                            { new ButtonThemeFiles.Choice() { Name = "Epcot" } },
                            { new ButtonThemeFiles.Choice() { Name = "Magic Kingdom" } },
                        },
                    CorrectAnswer = "Magic Kingdom",
                });


                // Id 22 offers four price strings that start with a dollar sign. The answer is
                // index 0, and a clarification is set.
                list.Add(new QuestionModel()
                {
                    Id = 22,
                    CategoryString = "ParksQuestions",
                    Question = "How much was adult admission on opening day in 1971?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "$3.50"} },
                            { new ButtonThemeFiles.Choice() { Name = "$5.60"} },
                            { new ButtonThemeFiles.Choice() { Name = "$10.00" } },
                            { new ButtonThemeFiles.Choice() { Name = "$8.50" } },
                        },
                    CorrectAnswer = "$3.50",
                    CorrectAnswerClarification = "Rides were an additional fee ranging from 10 to 90 cents.",
                });


                // Id 23 uses the same reversed park-name order as Id 21, and its answer is index
                // 1.
                list.Add(new QuestionModel()
                {
                    Id = 23,
                    CategoryString = "ParksQuestions",
                    Question = "What is the newest park to open at Walt Cytera World?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Hollywood Studios"} },
                            { new ButtonThemeFiles.Choice() { Name = "Animal Kingdom"} },
                            { new ButtonThemeFiles.Choice() { Name = "Epcot" } },
                            { new ButtonThemeFiles.Choice() { Name = "Magic Kingdom" } },
                        },
                    CorrectAnswer = "Animal Kingdom",
                });



                // Id 24 lists the same four park names in yet another order, and its answer is
                // index 1.
                list.Add(new QuestionModel()
                {
                    Id = 24,
                    CategoryString = "ParksQuestions",
                    Question = "Which Cytera World park is Mickey and Minnie’s Runaway Railway located in?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Magic Kingdom" } },
                            { new ButtonThemeFiles.Choice() { Name = "Hollywood Studios" } },
                            { new ButtonThemeFiles.Choice() { Name = "Epcot" } },
                            { new ButtonThemeFiles.Choice() { Name = "Animal Kingdom" } },
                        },
                    CorrectAnswer = "Hollywood Studios",
                });



                // Id 25 uses the reversed order of Ids 21 and 23. Its answer is index 1, the same
                // text as Id 23's answer.
                list.Add(new QuestionModel()
                {
                    Id = 25,
                    CategoryString = "ParksQuestions",
                    Question = "Which is Cytera World’s Largest Theme park?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Hollywood Studios" } },
                            { new ButtonThemeFiles.Choice() { Name = "Animal Kingdom" } },
                            { new ButtonThemeFiles.Choice() { Name = "Epcot" } },
                            { new ButtonThemeFiles.Choice() { Name = "Magic Kingdom" } },
                        },
                    CorrectAnswer = "Animal Kingdom",
                });



                // Id 26 uses longer attraction names as choices. The answer is index 0, with no
                // image or clarification.
                list.Add(new QuestionModel()
                {
                    Id = 26,
                    CategoryString = "ParksQuestions",
                    Question = "Which Magic Kingdom Fantasyland attraction replaced the legendary Mr. Toad’s Wild Ride?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "The Many Adventures of Winnie the Pooh" } },
                            { new ButtonThemeFiles.Choice() { Name = "Under the Sea- Journey of the Little Mermaid" } },
                            { new ButtonThemeFiles.Choice() { Name = "Peter Pan’s Flight" } },
                            { new ButtonThemeFiles.Choice() { Name = "The Barnstormer" } },
                        },
                    CorrectAnswer = "The Many Adventures of Winnie the Pooh",
                });



                // Id 27 answers with index 2 and sets a clarification that contains parentheses,
                // kept as part of the string.
                list.Add(new QuestionModel()
                {
                    Id = 27,
                    CategoryString = "ParksQuestions",
                    Question = "Which Section of the Magic Kingdom has no bathrooms?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Fantasyland" } },
                            { new ButtonThemeFiles.Choice() { Name = "Tomorrowland" } },
                            { new ButtonThemeFiles.Choice() { Name = "Liberty Square" } },
                            { new ButtonThemeFiles.Choice() { Name = "Adventureland" } },
                        },
                    CorrectAnswer = "Liberty Square",
                    CorrectAnswerClarification = "Imagineers wanted to keep this area as authentic to Colonial times as possible (there was no indoor plumbing in the 1700s)."
                });




                // Id 28's prompt ends with a colon and a trailing space rather than a question
                // mark. The answer is index 1. The choice and CorrectAnswer use the same
                // typographic apostrophe, which is what keeps their texts equal.
                list.Add(new QuestionModel()
                {
                    Id = 28,
                    CategoryString = "ParksQuestions",
                    Question = "Which of these attractions has been in operation since Magic Kingdom’s first day: ",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Space Mountain"} },
                            { new ButtonThemeFiles.Choice() { Name = "It’s a Small World"} },
                            { new ButtonThemeFiles.Choice() { Name = "Big Thunder Mountain" } },
                            { new ButtonThemeFiles.Choice() { Name = "Pirates of the Caribbean" } },
                        },
                    CorrectAnswer = "It’s a Small World",
                });



                // Id 29's prompt wraps a phrase in typographic double quotes. The answer is index
                // 1, spelled with the same apostrophe as its choice.
                list.Add(new QuestionModel()
                {
                    Id = 29,
                    CategoryString = "ParksQuestions",
                    Question = "Which Cytera World Ride’s motto is “The Happiest Cruise that Ever Sailed”?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Jungle Cruise"} },
                            { new ButtonThemeFiles.Choice() { Name = "It’s a Small World"} },
                            { new ButtonThemeFiles.Choice() { Name = "Pirates of the Caribbean" } },
                            { new ButtonThemeFiles.Choice() { Name = "Navi River Journey" } },
                        },
                    CorrectAnswer = "It’s a Small World",
                });


                // Id 30 answers with the first of four resort names, index 0.
                list.Add(new QuestionModel()
                {
                    Id = 30,
                    CategoryString = "ParksQuestions",
                    Question = "The Monorail runs through which Cytera World Resort hotel?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "The Contemporary"} },
                            { new ButtonThemeFiles.Choice() { Name = "The Polynesian"} },
                            { new ButtonThemeFiles.Choice() { Name = "The Grand Floridian" } },
                            { new ButtonThemeFiles.Choice() { Name = "The Beach Club" } },
                        },
                    CorrectAnswer = "The Contemporary",
                });


                // Id 31 offers four land names, and the answer is the first, index 0.
                list.Add(new QuestionModel()
                {
                    Id = 31,
                    CategoryString = "ParksQuestions",
                    Question = "In the Magic Kingdom what land is Big Thunder Mountain Railroad located in?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Frontierland"} },
                            { new ButtonThemeFiles.Choice() { Name = "Westernland" } },
                            { new ButtonThemeFiles.Choice() { Name = "Adventureland" } },
                            { new ButtonThemeFiles.Choice() { Name = "Liberty Square" } },
                        },
                    CorrectAnswer = "Frontierland",
                });


                // Id 32 has the same four choices and CorrectAnswer as Id 31, and its prompt puts
                // the ride name in typographic quotes.
                list.Add(new QuestionModel()
                {
                    Id = 32,
                    CategoryString = "ParksQuestions",
                    Question = "In the Magic Kingdom what land is “Big Thunder Mountain Railroad” located in?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Frontierland"} },
                            { new ButtonThemeFiles.Choice() { Name = "Westernland" } },
                            { new ButtonThemeFiles.Choice() { Name = "Adventureland" } },
                            { new ButtonThemeFiles.Choice() { Name = "Liberty Square" } },
                        },
                    CorrectAnswer = "Frontierland",
                });


                // Id 33 asks which choice is not in a group. The answer is index 0.
                list.Add(new QuestionModel()
                {
                    Id = 33,
                    CategoryString = "ParksQuestions",
                    Question = "Which one is not one of the 12 Official Cytera Princesses?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Elsa"} },
                            { new ButtonThemeFiles.Choice() { Name = "Pocahontas" } },
                            { new ButtonThemeFiles.Choice() { Name = "Mulan" } },
                            { new ButtonThemeFiles.Choice() { Name = "Moana" } },
                        },
                    CorrectAnswer = "Elsa",
                });


                // Id 34 is a two-choice entry that lists False before True, the reverse of Ids 12,
                // 13, 16 and 17. The answer is matched by text, index 0 here, and a clarification
                // is set.
                list.Add(new QuestionModel()
                {
                    Id = 34,
                    CategoryString = "ParksQuestions",
                    Question = "True or False in the Magic Kingdom “The Enchanted Tiki Room” is located in Frontierland?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "False" } },
                            { new ButtonThemeFiles.Choice() { Name = "True" } },
                        },
                    CorrectAnswer = "False",
                    CorrectAnswerClarification = "it is located in Adventureland"
                });


                // Id 35's prompt includes a decimal figure as plain text, and the answer is index
                // 0. No trailing comma follows CorrectAnswer, which C# allows as well.
                list.Add(new QuestionModel()
                {
                    Id = 35,
                    CategoryString = "ParksQuestions",
                    Question = "Which of these mountain attractions reaches a height of 199.5 feet?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Expedition Everest"} },
                            { new ButtonThemeFiles.Choice() { Name = "Splash Mountain" } },
                            { new ButtonThemeFiles.Choice() { Name = "Big Thunder Mountain Railroad" } },
                            { new ButtonThemeFiles.Choice() { Name = "Space Mountain" } },
                        },
                    CorrectAnswer = "Expedition Everest"
                });


                // Id 36 uses the same park-name order as Ids 1 to 9, and its answer is index 0.
                list.Add(new QuestionModel()
                {
                    Id = 36,
                    CategoryString = "ParksQuestions",
                    Question = "Which of Cytera World’s 4 theme parks opened first?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Magic Kingdom"} },
                            { new ButtonThemeFiles.Choice() { Name = "Epcot" } },
                            { new ButtonThemeFiles.Choice() { Name = "Animal Kingdom"} },
                            { new ButtonThemeFiles.Choice() { Name = "Hollywood Studios" } },
                        },
                    CorrectAnswer = "Magic Kingdom"
                });


                // Id 37 asks which ride is not in a given land. The answer is the last choice,
                // index 3.
                list.Add(new QuestionModel()
                {
                    Id = 37,
                    CategoryString = "ParksQuestions",
                    Question = "Which of these rides are NOT in the Tomorrowland section of the Magic Kingdom?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Astro Obiter"} },
                            { new ButtonThemeFiles.Choice() { Name = "Buzz Lightyear’s Space Ranger Spin" } },
                            { new ButtonThemeFiles.Choice() { Name = "Space Mountain"} },
                            { new ButtonThemeFiles.Choice() { Name = "Peter Pan’s Flight" } },
                        },
                    CorrectAnswer = "Peter Pan’s Flight"
                });


                // Id 38 has two choices in True, False order, and the answer is index 0. The
                // prompt ends without a question mark.
                list.Add(new QuestionModel()
                {
                    Id = 38,
                    CategoryString = "ParksQuestions",
                    Question = "True or False Toni’s Town Square Restaurant, located in the Magic Kingdom, is themed after the movie Lady and the Tramp",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "True"} },
                            { new ButtonThemeFiles.Choice() { Name = "False" } },
                        },
                    CorrectAnswer = "True",
                });


                // Id 39 answers with index 0, and the other three choices are park names in a
                // different order.
                list.Add(new QuestionModel()
                {
                    Id = 39,
                    CategoryString = "ParksQuestions",
                    Question = "At what Cytera World park can you ride “Mission Space”?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Epcot"} },
                            { new ButtonThemeFiles.Choice() { Name = "Magic Kingdom" } },
                            { new ButtonThemeFiles.Choice() { Name = "Hollywood Studios" } },
                            { new ButtonThemeFiles.Choice() { Name = "Animal Kingdom" } },
                        },
                    CorrectAnswer = "Epcot",
                });


                // Id 40 is the last entry. Its answer is the first of four ride names, index 0.
                list.Add(new QuestionModel()
                {
                    Id = 40,
                    CategoryString = "ParksQuestions",
                    Question = "Which of these rides is located in Cytera’s Hollywood Studios?",
                    Choices = new ObservableCollection<ButtonThemeFiles.Choice>()
                        {
                            { new ButtonThemeFiles.Choice() { Name = "Mickey and Minnie’s Runaway Railway" } },
                            { new ButtonThemeFiles.Choice() { Name = "Carousel of Progress" } },
                            { new ButtonThemeFiles.Choice() { Name = "Dinosaur"} },
                            { new ButtonThemeFiles.Choice() { Name = "Kali River Rapids " } },
                        },
                    CorrectAnswer = "Mickey and Minnie’s Runaway Railway",
                });


                // Returns the built list of 40 entries. The getter reads no input, so every call
                // returns an equal set of questions in the same order.
                return list;
            }
        }
    }
}
