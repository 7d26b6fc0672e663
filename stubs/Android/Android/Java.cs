// Stand-in of the Java library types that Mono.Android binds (Java.Lang, Java.IO, Java.Util,
// Java.Util.Regex), as the app calls them. Not the real platform.
using System;
using System.IO;

namespace Java.Lang
{
    public interface ICharSequence { }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;
        public String(string value) { this.value = value; }
        public override string ToString() => value;
    }

    /// <summary>A class as Java sees it; its Name is what a ComponentName takes.</summary>
    public sealed class Class : Object
    {
        /// <summary>
        /// Name is the .NET type's full name in this stub; on Android it is the Java name the type
        /// is registered under.
        /// </summary>
        Class(Type type) { Name = type.FullName; }
        public string Name { get; }
        public static Class FromType(Type type) => new Class(type);
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string pathname) { Path = System.IO.Path.GetFullPath(pathname); }
        public File(string parent, string child) : this(System.IO.Path.Combine(parent ?? "", child)) { }
        public File(File parent, string child) : this(parent.Path, child) { }

        public string Path { get; }
        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);
        public bool Mkdir()
        {
            if (Exists() || !Directory.Exists(System.IO.Path.GetDirectoryName(Path)))
                return false;
            Directory.CreateDirectory(Path);
            return true;
        }

        public bool Delete()
        {
            if (System.IO.File.Exists(Path)) System.IO.File.Delete(Path);
            else if (Directory.Exists(Path) && Directory.GetFileSystemEntries(Path).Length == 0) Directory.Delete(Path);
            else return false;
            return true;
        }

        public override string ToString() => Path;
    }

    public class FileOutputStream : Java.Lang.Object
    {
        readonly FileStream stream;
        public FileOutputStream(File file) { stream = new FileStream(file.Path, FileMode.Create); }
        public void Write(byte[] buffer) => stream.Write(buffer, 0, buffer.Length);
        public void Flush() => stream.Flush();
        public void Close() => stream.Dispose();
    }
}

namespace Java.Util
{
    public enum CalendarField { AmPm = 9, Hour = 10, Minute = 12, Second = 13 }

    /// <summary>The local time now; HOUR is the 12-hour clock hour, read with AM_PM.</summary>
    public class Calendar : Java.Lang.Object
    {
        DateTime day;
        int amPm, hour, minute, second, millis;

        Calendar(DateTime now)
        {
            day = now.Date;
            amPm = now.Hour / 12;
            hour = now.Hour % 12;
            minute = now.Minute;
            second = now.Second;
            millis = now.Millisecond;
        }

        public static Calendar Instance => new Calendar(DateTime.Now);

        public void Set(CalendarField field, int value)
        {
            switch (field)
            {
                case CalendarField.AmPm: amPm = value; break;
                case CalendarField.Hour: hour = value; break;
                case CalendarField.Minute: minute = value; break;
                case CalendarField.Second: second = value; break;
            }
        }

        /// <summary>Milliseconds since 1970 (UTC).</summary>
        public long TimeInMillis =>
            new DateTimeOffset(day.AddHours(amPm * 12 + hour).AddMinutes(minute).AddSeconds(second).AddMilliseconds(millis)).ToUnixTimeMilliseconds();
    }
}

namespace Java.Util.Regex
{
    public sealed class Pattern : Java.Lang.Object
    {
        internal readonly System.Text.RegularExpressions.Regex Regex;
        /// <summary>
        /// The pattern runs as a .NET regular expression in this stub, so Java-only syntax such as
        /// possessive quantifiers is not accepted, unlike Java's Pattern.
        /// </summary>
        Pattern(string regex) { Regex = new System.Text.RegularExpressions.Regex(regex); }
        public static Pattern Compile(string regex) => new Pattern(regex);
        /// <summary>A pattern that matches the text literally (escaped for the .NET regex the stand-in runs).</summary>
        public static string Quote(string text) => System.Text.RegularExpressions.Regex.Escape(text);
    }

    public sealed class Matcher : Java.Lang.Object
    {
        internal readonly System.Text.RegularExpressions.Match Match;
        internal Matcher(System.Text.RegularExpressions.Match match) { Match = match; }
    }
}
