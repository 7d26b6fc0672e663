/*
 * Saves PDFs and pictures to device storage for the shared code. SavePdf clears its target folder,
 * writes the PDF under the name from PdfSettings and then stores the written path back into
 * PdfSettings for later use. SavePicture copies a stream into the app data directory. Save writes
 * a fixed-name PDF into a "Syncfusion" folder under the external storage root and returns its
 * path.
 */
using Java.IO;
using System;
using System.IO;
using Android;
using Xamarin.Forms;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Android.OS;
using Android.Media;
using AlraFen.Models;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Android.Content.PM;

[assembly: Dependency(typeof(SaveAndroid))]
class SaveAndroid : ISave
{
    public async Task SavePdf(MemoryStream stream)
    {
        string root = "";

        // Request Runtime Permission
        if (ContextCompat.CheckSelfPermission(Forms.Context, Manifest.Permission.WriteExternalStorage) != Permission.Granted)
        {
            // The request only shows the permission dialog; it is not awaited, so writing goes
            // ahead at once whatever the user picks.
            ActivityCompat.RequestPermissions(
                (Android.App.Activity)Forms.Context,
                new string[] { Manifest.Permission.WriteExternalStorage },
                1);
        }

        // With emulated external storage the app-specific external folder "DirectoryPictures" is
        // used; otherwise a "CountdownPdfs" folder in app data.
        if (Android.OS.Environment.IsExternalStorageEmulated)
        {
            root = Forms.Context.GetExternalFilesDir("DirectoryPictures").ToString();
        }
        else
        {
            root = Path.Combine(FileSystem.AppDataDirectory, "CountdownPdfs");
        }

        if (System.IO.Directory.Exists(root))
        {
            // A recursive delete empties the folder, so only the newest PDF remains after each
            // save.
            System.IO.Directory.Delete(root, true);
        }
        System.IO.Directory.CreateDirectory(root);

        Java.IO.File file = new Java.IO.File(root, PdfSettings.PdfFileNameWithExtension);
        if (file.Exists())
        {
            file.Delete();
        }

        FileOutputStream fileOutputStream = new FileOutputStream(file);
        fileOutputStream.Write(stream.ToArray());
        fileOutputStream.Flush();
        fileOutputStream.Close();

        // Set Pdf File Path
        if (file.Exists())
        {
            // The path is recorded only if the file is present after writing, so readers of
            // PackingListPdfFilePath see a written file.
            PdfSettings.PackingListPdfFilePath = file.Path;
        }
    }

    public string SavePicture(string name, Stream data, string location = "temp")
    {
        var root = Path.Combine(FileSystem.AppDataDirectory, location);
        Directory.CreateDirectory(root);
        var filePath = Path.Combine(root, name);

        // Buffers the whole stream and disposes it, as in the file service.
        byte[] dataInBytes = new byte[data.Length];
        using (FileStream fs = new FileStream(filePath, FileMode.Create))
        {
            using (data)
            {
                data.Read(dataInBytes, 0, (int)data.Length);
            }

            int length = dataInBytes.Length;
            fs.Write(dataInBytes, 0, length);
        }

        return filePath;
    }

    public string Save(MemoryStream stream)
    {
        String root = null;
        //Get the Path/root of the External storage.
        String fileName = "SavedDocument.pdf";
        // When storage is not emulated, root stays null and the concatenation below gives
        // "/Syncfusion".
        if (Android.OS.Environment.IsExternalStorageEmulated)
        {
            root = Android.OS.Environment.ExternalStorageDirectory.ToString();
        }

        //create a new file in the name of "Syncfusion" under the root.
        Java.IO.File myDir = new Java.IO.File(root + "/Syncfusion");
        // Mkdir creates only the last folder and returns false without throwing if it already
        // exists.
        myDir.Mkdir();
        //create a file(pdf) under the "Syncfusion" folder. 
        var file = new Java.IO.File(myDir, fileName);
        var filePath = file.Path;
        //Delete the existing file.
        if (file.Exists())
        {
            file.Delete();
        }
        //Write the stream in the file.
        
        FileOutputStream fileOutputStream = new FileOutputStream(file);
        fileOutputStream.Write(stream.ToArray());

        string filelocation = file.Path;
        fileOutputStream.Flush();
        fileOutputStream.Close();
        // The path is taken before writing, so it is returned unchanged.
        return filePath;
    }
}
