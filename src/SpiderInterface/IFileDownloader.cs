/*
 * Declares two hooks, one taking a DownloadFile and one a RequestEntry.
 */
namespace SpiderInterface
{
    public interface IFileDownloader
    {
        void ModifyDownloadFile(DownloadFile downloadFile);
        void BeforeDownload(RequestEntry request);
    }
}
