/*
 * Copies a stream into a named file under a folder of the app data directory and returns the full
 * path of the new file.
 */
using System.IO;
using Android.Graphics;
using Android.OS.Storage;
using BeachCountdown.Android.DependencyServices;
using AlraFen.Interfaces;
using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(FileService))]
namespace BeachCountdown.Android.DependencyServices
{
    public class FileService : IFileService
    {
        public string SavePicture(string name, Stream data, string location = "temp")
        {
            var root = System.IO.Path.Combine(FileSystem.AppDataDirectory, location);
            // CreateDirectory does nothing if the folder already exists, so repeated saves to
            // "temp" work.
            Directory.CreateDirectory(root);
            var filePath = System.IO.Path.Combine(root, name);

            // Stream.Length needs a seekable stream; the whole content is buffered in memory
            // before writing.
            byte[] dataInBytes = new byte[data.Length];
            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                // This using disposes the caller's stream, so it can't be read again after the
                // call.
                using (data)
                {
                    data.Read(dataInBytes, 0, (int)data.Length);
                }

                int length = dataInBytes.Length;
                fs.Write(dataInBytes, 0, length);
            }
            
            return filePath;
        }
    }
}
