using System.IO;

namespace AlraFen.Interfaces
{
    /// <summary>
    /// Platform contract for writing picture streams to device storage.
    /// </summary>
    public interface IFileService
    {
        /// <summary>
        /// Save the picture to file return data as a string e.g. file://.....
        /// </summary>
        /// <returns>the filepath, or empty string if aborted</returns>
        string SavePicture(string name, Stream data, string location = "temp");
    }
}
