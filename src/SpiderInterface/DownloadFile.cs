/*
 * Holds one file to be downloaded: the content id it belongs to, its original and actual download
 * URLs and its file name, all as settable properties.
 */
namespace SpiderInterface
{
    public class DownloadFile
    {
        /// <summary>
        /// 下载的文件对应的内容id
        /// </summary>
        public int ContentId { get; set; }

        /// <summary>
        /// 下载的文件对应的原始下载地址
        /// </summary>
        public string DownlaodUrl { get; set; }

        /// <summary>
        /// 下载的文件的实际下载地址
        /// </summary>
        public string FinalDownloadUrl { get; set; }

        /// <summary>
        /// 下载的文件的名称
        /// </summary>
        public string FileName { get; set; }

        public string ReplaceUrl { get; set; }
        public string LabelName { get; set; }
        public string PageUrl { get; set; }
        /// <summary>
        /// A plain public field rather than a property, so it starts as false.
        /// </summary>
        public bool Cancel;
    }
}
