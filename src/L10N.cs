using System;
using System.Collections.Generic;
using System.Globalization;

namespace Briletec
{
    /// <summary>
    /// Holds the text table of the active language, filled by InitLocaStep, and formats numbers
    /// and times for display.
    /// </summary>
    public static class L10N
    {
        /// <summary>
        /// Native names of the languages a text set may be written for, keyed by the SystemLanguage
        /// name the set uses.
        /// </summary>
        private static readonly Dictionary<string, string> LanguageNames = new Dictionary<string, string>
        {
            {"English", "English"},
            {"German", "Deutsch"},
            {"French", "Français"},
            {"Spanish", "Español"},
            {"Italian", "Italiano"},
            {"Portuguese", "Português"},
            {"Dutch", "Nederlands"},
            {"Russian", "Русский"},
            {"Polish", "Polski"},
            {"Turkish", "Türkçe"},
            {"Swedish", "Svenska"},
            {"Danish", "Dansk"},
            {"Norwegian", "Norsk"},
            {"Finnish", "Suomi"},
            {"Japanese", "日本語"},
            {"Korean", "한국어"},
            {"Chinese", "中文"},
            {"ChineseSimplified", "简体中文"},
            {"ChineseTraditional", "繁體中文"}
        };

        private static Dictionary<string, string> texts = new Dictionary<string, string>();

        public static List<string> AvailableLanguages { get; set; }

        public static string CurrentLanguage { get; private set; }

        static L10N()
        {
            AvailableLanguages = new List<string>();
        }

        public static void SetLanguage(string language, Dictionary<string, string> textIds)
        {
            CurrentLanguage = language;
            texts = textIds;
        }

        /// <summary>
        /// The text of the id with the arguments put into its {0}, {1}... places. An id missing
        /// from the table comes back as the id itself, so a gap shows on screen by its name.
        /// </summary>
        public static string GetTextId(string id, params object[] args)
        {
            string text;
            if (!texts.TryGetValue(id, out text))
                return id;

            if (args == null || args.Length == 0)
                return text;

            return string.Format(text, args);
        }

        /// <summary>
        /// Whole numbers with thousands separators, e.g. 12345 gives "12,345".
        /// </summary>
        public static string FormatNumber(int number)
        {
            return number.ToString("#,0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// At most one decimal, dropped when zero, e.g. 1234.56 gives "1,234.6" and 12.0 gives "12".
        /// </summary>
        public static string FormatNumber(float number)
        {
            return number.ToString("#,0.#", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The language's name in that language; a language not listed keeps its set name.
        /// </summary>
        public static string GetLanguageName(string language)
        {
            string name;
            return LanguageNames.TryGetValue(language, out name) ? name : language;
        }

        /// <summary>
        /// Countdown as clock time, with the days in front once there are any, e.g. "05:03:09" or
        /// "2d 05:03:09". Part seconds count as a whole second, and time past the end shows as
        /// zero.
        /// </summary>
        public static string GetTimeLeftStringFull(TimeSpan timeLeft)
        {
            TimeSpan time = RoundUpToSeconds(timeLeft);
            string clock = string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
            return time.Days > 0 ? time.Days + "d " + clock : clock;
        }

        /// <summary>
        /// Countdown in its two largest units, e.g. "2d 5h", "5h 3m", "3m 9s" or "9s".
        /// </summary>
        public static string GetTimeLeftStringCompact(TimeSpan timeLeft)
        {
            TimeSpan time = RoundUpToSeconds(timeLeft);
            if (time.Days > 0)
                return time.Days + "d " + time.Hours + "h";
            if (time.Hours > 0)
                return time.Hours + "h " + time.Minutes + "m";
            if (time.Minutes > 0)
                return time.Minutes + "m " + time.Seconds + "s";
            return time.Seconds + "s";
        }

        private static TimeSpan RoundUpToSeconds(TimeSpan timeLeft)
        {
            if (timeLeft <= TimeSpan.Zero)
                return TimeSpan.Zero;

            return TimeSpan.FromSeconds(Math.Ceiling(timeLeft.TotalSeconds));
        }
    }
}
