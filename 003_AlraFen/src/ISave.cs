/*
 * Platform-supplied service that saves a PDF passed in as an in-memory stream.
 */
using System.IO;
using System.Threading.Tasks;

public interface ISave
{
    Task SavePdf(MemoryStream stream);
}
