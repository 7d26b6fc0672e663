/*
 * Builds the ordered list of photo names and file paths for the running app variant. GetAllPhotos
 * gathers three sources: files the user added under the app-data folder (when that setting is on),
 * names recorded as unlocked (only in the non-full app), and the variant's built-in set from
 * AppPhotos. SortPhotos then merges them in that order, pulling unlocked names out of the built-in
 * set so they are not listed twice. Separate helpers return each variant's small free set, with
 * the Cytera one chosen by download date. All state comes from AppSettings; the class keeps none
 * of its own.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using AlraFen.Enums;
using AlraFen.Models;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace AlraFen.Images
{
    /// <summary>
    /// Static and stateless, so every call reads AppSettings afresh; a settings change shows up on
    /// the next call without any reset.
    /// </summary>
    public static class MasterPhotos
    {
        /// <summary>
        /// Result order: device photos, then unlocked names, then the rest of the built-in set. In
        /// the full app the unlocked step is skipped, so the whole built-in set follows the device
        /// photos in declared order. Nothing is cached; each call re-reads the folder and the
        /// settings.
        /// </summary>
        public static List<string> GetAllPhotos()
        {
            // Starts empty so that, with device photos turned off, SortPhotos still gets a list
            // and adds nothing from this source.
            var usersDevicePhotos = new List<string>();
            // The folder is read only when this setting is on; otherwise it is never touched.
            if (AppSettings.EnableUserDevicePhotos)
            {
                usersDevicePhotos = GetUserDevicePhotos();
            }

            // Also starts empty: in the full app no name counts as unlocked, so none is moved
            // ahead of the built-in set.
            var unlockedImages = new List<string>();
            if (!AppSettings.FullApp)
            {
                // SortPhotos only reads this list; nothing in this class changes it.
                unlockedImages = AppSettings.UnlockedImages;
            }

            // AppPhotos builds a new list on this access, so the removals SortPhotos makes affect
            // only this call's copy.
            return SortPhotos(AppPhotos, usersDevicePhotos, unlockedImages);
        }

        /// <summary>
        /// Worked example: appPhotos [a, b, c], unlocked [c], device [p2, p1] gives [p2, p1, c, a,
        /// b]. appPhotos itself loses every unlocked name it held, so a caller that keeps the list
        /// it passed will see it shrink.
        /// </summary>
        public static List<string> SortPhotos(List<string> appPhotos, List<string> userDevicePhotos, List<string> unlockedImages)
        {
            var sortedList = new List<string>();

            // List.Remove drops only the first equal entry and compares case-sensitively. A name
            // missing from appPhotos is skipped here but is still added below, and a name repeated
            // in unlockedImages appears twice in the result.
            foreach (var img in unlockedImages)
            {
                appPhotos.Remove(img);
            }

            // Device photos come first, in the order GetUserDevicePhotos returned them, which is
            // reverse path order.
            sortedList.AddRange(userDevicePhotos);
            // Unlocked names keep their stored order and come before the remaining built-in names.
            sortedList.AddRange(unlockedImages);
            // What is left of the built-in set keeps its declared order.
            sortedList.AddRange(appPhotos);
            // A new list; none of the three inputs is returned or shared.
            return sortedList;
        }

        /// <summary>
        /// Returns the full paths of every file in the UDCUserPhotos folder under the app-data
        /// directory, with no filter on file type. These are paths, unlike the bare names in the
        /// built-in sets, so the merged list mixes both forms.
        /// </summary>
        public static List<string> GetUserDevicePhotos()
        {
            var userDevicePhotos = new List<string>();
            // Any failure, such as the folder not existing yet, is swallowed. The list stays empty
            // because it is replaced only after both the read and the sort succeed, and no error
            // reaches the caller.
            try
            {
                // Directory.GetFiles returns each entry as the folder path joined with the file
                // name, so all results share one prefix and the sort below orders by file name.
                var photos = Directory.GetFiles(Path.Combine(FileSystem.AppDataDirectory, "UDCUserPhotos")).ToList();

                // Descending text order, not numeric: photo_20 comes before photo_10, and photo_9
                // also comes before photo_10, because digits compare as characters.
                userDevicePhotos = photos.OrderByDescending(x => x).ToList();
            }
            catch (Exception)
            {
            }
            // Never null: an empty list when the folder is missing, empty or unreadable.
            return userDevicePhotos;
        }

        /// <summary>
        /// Maps the current app flavour to its full photo set. An unknown flavour falls back to the
        /// Cytera set. Each get returns a new list.
        /// </summary>
        public static List<string> AppPhotos
        {
            get
            {
                // The Kids variant maps to CyteraKidsAppPhotos, whose names are the same as
                // BeachAppPhotos, so the Kids and Beach variants get identical built-in sets.
                switch (AppSettings.CurrentAppNameEnum)
                {
                    case AppNameEnum.CountdownToTheMouse:
                        return CyteraAppPhotos;
                    case AppNameEnum.CountdownToTheBeach:
                        return BeachAppPhotos;
                    case AppNameEnum.CountdownToTheMouseKids:
                        return CyteraKidsAppPhotos;
                    case AppNameEnum.UniversalStudiosCountdown:
                        return UniversalStudiosPhotos;
                    default:
                        return CyteraAppPhotos;
                }
            }
        }

        /// <summary>
        /// Unlike AppPhotos, this has no default case: a variant value outside the four named
        /// members leaves imgs null, so callers get null instead of a fallback set. The four named
        /// variants always get a new, non-empty list.
        /// </summary>
        public static List<string> GetCurrentAppFreePhotos()
        {
            List<string> imgs = null;
            // Each helper runs on every request, so the Cytera branch checks the download date
            // again each time.
            switch (AppSettings.CurrentAppNameEnum)
            {
                case AppNameEnum.CountdownToTheMouse:
                    imgs = GetAlraFenFreeImages();
                    break;
                case AppNameEnum.CountdownToTheBeach:
                    imgs = GetBeachCountdownFreeImages();
                    break;
                case AppNameEnum.CountdownToTheMouseKids:
                    imgs = GetAlraFenKidsFreeImages();
                    break;
                case AppNameEnum.UniversalStudiosCountdown:
                    imgs = GetUniversalStudiosCountdownFreeImages();
                    break;
            }

            return imgs;
        }

        #region Cytera Full App
        /// <summary>
        /// Picks one of two fixed free sets for the Cytera variant by comparing the stored download
        /// date with a cutoff; every name in both sets appears in CyteraAppPhotos.
        /// </summary>
        public static List<string> GetAlraFenFreeImages()
        {
            List<string> imgs;
            // Parsed with the invariant culture and an exact month/day/year pattern, so the
            // device's region settings cannot change how the cutoff is read.
            var cutoffDate = DateTime.ParseExact("11/10/2019", "MM/dd/yyyy", CultureInfo.InvariantCulture);
            //If App was downloaded prior to certain date, return a different free image set
            if (AppSettings.AppDownloadDate < cutoffDate)
            {
                // Only a strictly earlier download gets these nine names. The cutoff is parsed as
                // midnight, so a download on the cutoff day itself, at any time, gets the
                // four-name set.
                imgs = new List<string>
                {
                    "img_006",
                    "img_008",
                    "img_010",
                    "img_014",
                    "img_022",
                    "img_029",
                    "img_039",
                    "img_117",
                    "img_126"
                };
            }
            else
            {
                // These names must also exist in CyteraAppPhotos for the free images to be found
                // within the full set.
                imgs = new List<string>
                {
                    "img_004",
                    "img_001",
                    "img_029",
                    "img_022"
                };
            }
            // A new list on each call, so callers may change it freely.
            return imgs;
        }

        /// <summary>
        /// The three free beach names are the first three entries of BeachAppPhotos.
        /// </summary>
        public static List<string> GetBeachCountdownFreeImages()
        {
            var imgs = new List<string>
            {
                "BeachImg001",
                "BeachImg002",
                "BeachImg003"
            };

            return imgs;
        }

        /// <summary>
        /// These names do not match the kids set in CyteraKidsAppPhotos, which lists beach images.
        /// </summary>
        public static List<string> GetAlraFenKidsFreeImages()
        {
            var imgs = new List<string>
            {
                "img_004",
                "img_001",
                "img_029"
            };
            return imgs;
        }

        /// <summary>
        /// These three are also the first three entries of UniversalStudiosPhotos, which places
        /// them ahead of the rest.
        /// </summary>
        public static List<string> GetUniversalStudiosCountdownFreeImages()
        {
            var imgs = new List<string>
            {
                "USCImg011",
                "USCImg037",
                "USCImg003"
            };
            return imgs;
        }

        /// <summary>
        /// Full Cytera photo set in display order: the 3000 series, then the 2000 series, then the
        /// original img_0xx/1xx names.
        /// </summary>
        public static List<string> CyteraAppPhotos
        {
            get
            {
                // 181 names: 102 in the 3000 series (3001 to 3102, no gaps), 31 in the 2000 series
                // (2011, 2019 and 2029 to 2031 absent) and 48 older names. Each name appears once,
                // so a single Remove in SortPhotos fully takes an unlocked name out. The list is
                // rebuilt on every access.
                return new List<string>
                {
                    "img_3001",
                    "img_3002",
                    "img_3003",
                    "img_3004",
                    "img_3005",
                    "img_3006",
                    "img_3007",
                    "img_3008",
                    "img_3009",
                    "img_3010",
                    "img_3011",
                    "img_3012",
                    "img_3013",
                    "img_3014",
                    "img_3015",
                    "img_3016",
                    "img_3017",
                    "img_3018",
                    "img_3019",
                    "img_3020",
                    "img_3021",
                    "img_3022",
                    "img_3023",
                    "img_3024",
                    "img_3025",
                    "img_3026",
                    "img_3027",
                    "img_3028",
                    "img_3029",
                    "img_3030",
                    "img_3031",
                    "img_3032",
                    "img_3033",
                    "img_3034",
                    "img_3035",
                    "img_3036",
                    "img_3037",
                    "img_3038",
                    "img_3039",
                    "img_3040",
                    "img_3041",
                    "img_3042",
                    "img_3043",
                    "img_3044",
                    "img_3045",
                    "img_3046",
                    "img_3047",
                    "img_3048",
                    "img_3049",
                    "img_3050",
                    "img_3051",
                    "img_3052",
                    "img_3053",
                    "img_3054",
                    "img_3055",
                    "img_3056",
                    "img_3057",
                    "img_3058",
                    "img_3059",
                    "img_3060",
                    "img_3061",
                    "img_3062",
                    "img_3063",
                    "img_3064",
                    "img_3065",
                    "img_3066",
                    "img_3067",
                    "img_3068",
                    "img_3069",
                    "img_3070",
                    "img_3071",
                    "img_3072",
                    "img_3073",
                    "img_3074",
                    "img_3075",
                    "img_3076",
                    "img_3077",
                    "img_3078",
                    "img_3079",
                    "img_3080",
                    "img_3081",
                    "img_3082",
                    "img_3083",
                    "img_3084",
                    "img_3085",
                    "img_3086",
                    "img_3087",
                    "img_3088",
                    "img_3089",
                    "img_3090",
                    "img_3091",
                    "img_3092",
                    "img_3093",
                    "img_3094",
                    "img_3095",
                    "img_3096",
                    "img_3097",
                    "img_3098",
                    "img_3099",
                    "img_3100",
                    "img_3101",
                    "img_3102",

                    "img_2001",
                    "img_2002",
                    "img_2003",
                    "img_2004",
                    "img_2005",
                    "img_2006",
                    "img_2007",
                    "img_2008",
                    "img_2009",
                    "img_2010",
                    "img_2012",
                    "img_2013",
                    "img_2014",
                    "img_2015",
                    "img_2016",
                    "img_2017",
                    "img_2018",
                    "img_2020",
                    "img_2021",
                    "img_2022",
                    "img_2023",
                    "img_2024",
                    "img_2025",
                    "img_2026",
                    "img_2027",
                    "img_2028",
                    "img_2032",
                    "img_2033",
                    "img_2034",
                    "img_2035",
                    "img_2036",

                    "img_001", "img_002", "img_004", "img_006", "img_007", "img_008", "img_010",
                    "img_013", "img_014", "img_015", "img_019", "img_020", "img_021", "img_022",
                    "img_023", "img_024", "img_025", "img_026", "img_027", "img_028", "img_029",
                    "img_031", "img_033", "img_035", "img_036", "img_038", "img_039", "img_101",
                    "img_102", "img_103", "img_110", "img_112", "img_116", "img_117", "img_118", "img_119",
                    "img_121", "img_125", "img_126", "img_127", "img_131", "img_132", "img_138",
                    "img_140", "img_143", "img_144", "img_145", "img_146"
                };
            }
        }

        /// <summary>
        /// BeachImg001 to BeachImg113 in order, 113 names, rebuilt on every access; the first three
        /// are also the beach free set.
        /// </summary>
        public static List<string> BeachAppPhotos
        {
            get
            {
                return new List<string>
                {
                    "BeachImg001",
                    "BeachImg002",
                    "BeachImg003",
                    "BeachImg004",
                    "BeachImg005",
                    "BeachImg006",
                    "BeachImg007",
                    "BeachImg008",
                    "BeachImg009",
                    "BeachImg010",
                    "BeachImg011",
                    "BeachImg012",
                    "BeachImg013",
                    "BeachImg014",
                    "BeachImg015",
                    "BeachImg016",
                    "BeachImg017",
                    "BeachImg018",
                    "BeachImg019",
                    "BeachImg020",
                    "BeachImg021",
                    "BeachImg022",
                    "BeachImg023",
                    "BeachImg024",
                    "BeachImg025",
                    "BeachImg026",
                    "BeachImg027",
                    "BeachImg028",
                    "BeachImg029",
                    "BeachImg030",
                    "BeachImg031",
                    "BeachImg032",
                    "BeachImg033",
                    "BeachImg034",
                    "BeachImg035",
                    "BeachImg036",
                    "BeachImg037",
                    "BeachImg038",
                    "BeachImg039",
                    "BeachImg040",
                    "BeachImg041",
                    "BeachImg042",
                    "BeachImg043",
                    "BeachImg044",
                    "BeachImg045",
                    "BeachImg046",
                    "BeachImg047",
                    "BeachImg048",
                    "BeachImg049",
                    "BeachImg050",
                    "BeachImg051",
                    "BeachImg052",
                    "BeachImg053",
                    "BeachImg054",
                    "BeachImg055",
                    "BeachImg056",
                    "BeachImg057",
                    "BeachImg058",
                    "BeachImg059",
                    "BeachImg060",
                    "BeachImg061",
                    "BeachImg062",
                    "BeachImg063",
                    "BeachImg064",
                    "BeachImg065",
                    "BeachImg066",
                    "BeachImg067",
                    "BeachImg068",
                    "BeachImg069",
                    "BeachImg070",
                    "BeachImg071",
                    "BeachImg072",
                    "BeachImg073",
                    "BeachImg074",
                    "BeachImg075",
                    "BeachImg076",
                    "BeachImg077",
                    "BeachImg078",
                    "BeachImg079",
                    "BeachImg080",
                    "BeachImg081",
                    "BeachImg082",
                    "BeachImg083",
                    "BeachImg084",
                    "BeachImg085",
                    "BeachImg086",
                    "BeachImg087",
                    "BeachImg088",
                    "BeachImg089",
                    "BeachImg090",
                    "BeachImg091",
                    "BeachImg092",
                    "BeachImg093",
                    "BeachImg094",
                    "BeachImg095",
                    "BeachImg096",
                    "BeachImg097",
                    "BeachImg098",
                    "BeachImg099",
                    "BeachImg100",
                    "BeachImg101",
                    "BeachImg102",
                    "BeachImg103",
                    "BeachImg104",
                    "BeachImg105",
                    "BeachImg106",
                    "BeachImg107",
                    "BeachImg108",
                    "BeachImg109",
                    "BeachImg110",
                    "BeachImg111",
                    "BeachImg112",
                    "BeachImg113"
                };
            }
        }

        /// <summary>
        /// Name for name the same 113 entries as BeachAppPhotos, in the same order, but a separate
        /// list on each access, so changing one never changes the other.
        /// </summary>
        public static List<string> CyteraKidsAppPhotos
        {
            get
            {
                return new List<string>
                {
                    "BeachImg001",
                    "BeachImg002",
                    "BeachImg003",
                    "BeachImg004",
                    "BeachImg005",
                    "BeachImg006",
                    "BeachImg007",
                    "BeachImg008",
                    "BeachImg009",
                    "BeachImg010",
                    "BeachImg011",
                    "BeachImg012",
                    "BeachImg013",
                    "BeachImg014",
                    "BeachImg015",
                    "BeachImg016",
                    "BeachImg017",
                    "BeachImg018",
                    "BeachImg019",
                    "BeachImg020",
                    "BeachImg021",
                    "BeachImg022",
                    "BeachImg023",
                    "BeachImg024",
                    "BeachImg025",
                    "BeachImg026",
                    "BeachImg027",
                    "BeachImg028",
                    "BeachImg029",
                    "BeachImg030",
                    "BeachImg031",
                    "BeachImg032",
                    "BeachImg033",
                    "BeachImg034",
                    "BeachImg035",
                    "BeachImg036",
                    "BeachImg037",
                    "BeachImg038",
                    "BeachImg039",
                    "BeachImg040",
                    "BeachImg041",
                    "BeachImg042",
                    "BeachImg043",
                    "BeachImg044",
                    "BeachImg045",
                    "BeachImg046",
                    "BeachImg047",
                    "BeachImg048",
                    "BeachImg049",
                    "BeachImg050",
                    "BeachImg051",
                    "BeachImg052",
                    "BeachImg053",
                    "BeachImg054",
                    "BeachImg055",
                    "BeachImg056",
                    "BeachImg057",
                    "BeachImg058",
                    "BeachImg059",
                    "BeachImg060",
                    "BeachImg061",
                    "BeachImg062",
                    "BeachImg063",
                    "BeachImg064",
                    "BeachImg065",
                    "BeachImg066",
                    "BeachImg067",
                    "BeachImg068",
                    "BeachImg069",
                    "BeachImg070",
                    "BeachImg071",
                    "BeachImg072",
                    "BeachImg073",
                    "BeachImg074",
                    "BeachImg075",
                    "BeachImg076",
                    "BeachImg077",
                    "BeachImg078",
                    "BeachImg079",
                    "BeachImg080",
                    "BeachImg081",
                    "BeachImg082",
                    "BeachImg083",
                    "BeachImg084",
                    "BeachImg085",
                    "BeachImg086",
                    "BeachImg087",
                    "BeachImg088",
                    "BeachImg089",
                    "BeachImg090",
                    "BeachImg091",
                    "BeachImg092",
                    "BeachImg093",
                    "BeachImg094",
                    "BeachImg095",
                    "BeachImg096",
                    "BeachImg097",
                    "BeachImg098",
                    "BeachImg099",
                    "BeachImg100",
                    "BeachImg101",
                    "BeachImg102",
                    "BeachImg103",
                    "BeachImg104",
                    "BeachImg105",
                    "BeachImg106",
                    "BeachImg107",
                    "BeachImg108",
                    "BeachImg109",
                    "BeachImg110",
                    "BeachImg111",
                    "BeachImg112",
                    "BeachImg113"
                };
            }
        }

        /// <summary>
        /// 84 names: the three free ones first, then USCImg001 to USCImg044 without those three,
        /// then USCImg1001 to USCImg1040. Each name appears once, so removing an unlocked name in
        /// SortPhotos takes it out of this set entirely.
        /// </summary>
        public static List<string> UniversalStudiosPhotos
        {
            get
            {
                return new List<string>
                {
                    "USCImg011",
                    "USCImg037",
                    "USCImg003",

                    "USCImg001",
                    "USCImg002",
                    "USCImg004",
                    "USCImg005",
                    "USCImg006",
                    "USCImg007",
                    "USCImg008",
                    "USCImg009",
                    "USCImg010",
                    "USCImg012",
                    "USCImg013",
                    "USCImg014",
                    "USCImg015",
                    "USCImg016",
                    "USCImg017",
                    "USCImg018",
                    "USCImg019",
                    "USCImg020",
                    "USCImg021",
                    "USCImg022",
                    "USCImg023",
                    "USCImg024",
                    "USCImg025",
                    "USCImg026",
                    "USCImg027",
                    "USCImg028",
                    "USCImg029",
                    "USCImg030",
                    "USCImg031",
                    "USCImg032",
                    "USCImg033",
                    "USCImg034",
                    "USCImg035",
                    "USCImg036",
                    "USCImg038",
                    "USCImg039",
                    "USCImg040",
                    "USCImg041",
                    "USCImg042",
                    "USCImg043",
                    "USCImg044",

                    "USCImg1001",
                    "USCImg1002",
                    "USCImg1003",
                    "USCImg1004",
                    "USCImg1005",
                    "USCImg1006",
                    "USCImg1007",
                    "USCImg1008",
                    "USCImg1009",
                    "USCImg1010",
                    "USCImg1011",
                    "USCImg1012",
                    "USCImg1013",
                    "USCImg1014",
                    "USCImg1015",
                    "USCImg1016",
                    "USCImg1017",
                    "USCImg1018",
                    "USCImg1019",
                    "USCImg1020",
                    "USCImg1021",
                    "USCImg1022",
                    "USCImg1023",
                    "USCImg1024",
                    "USCImg1025",
                    "USCImg1026",
                    "USCImg1027",
                    "USCImg1028",
                    "USCImg1029",
                    "USCImg1030",
                    "USCImg1031",
                    "USCImg1032",
                    "USCImg1033",
                    "USCImg1034",
                    "USCImg1035",
                    "USCImg1036",
                    "USCImg1037",
                    "USCImg1038",
                    "USCImg1039",
                    "USCImg1040"
                };
            }
        }
        #endregion
    }
}
