/*
 * Runs one simulated crawl without network access, calling each hook of ExamplePlugin in the order
 * a crawler would and printing what each hook changed. Main builds a request and lets
 * BeforeRequest stamp a header and a depth property. It then fakes an OK HTML response linked back
 * to that request, runs AfterResponse and then the request's own parser, and gathers a result
 * dictionary for Process. Two candidate file names are then resolved against the response URI and
 * passed to ModifyDownloadFile, and each file not cancelled becomes a new download request passed
 * through BeforeDownload.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace SpiderInterface.Example
{
    /// <summary>
    /// 一个示例插件：修改请求、检查响应、处理结果、决定下载哪些文件
    /// </summary>
    public class ExamplePlugin : IHTTPTamper, IFileDownloader, IResultProcesser
    {
        /// <summary>
        /// Keys are set in mixed case here, while Main and Process read them in lower case; the
        /// reads still succeed because header and property lookups ignore case, as the entry tests
        /// check.
        /// </summary>
        public void BeforeRequest(RequestEntry request)
        {
            request.Headers["User-Agent"] = "ExampleSpider/1.0";
            // Stored as the int 1; Process reads it back through the string overload of
            // TryGetProperty, which yields "1".
            request.Properties["Depth"] = 1;
        }

        public void AfterResponse(ResponseEntry response)
        {
            // The flag is true only for 200 OK and lives in the response's own property bag, where
            // Main reads it back as "checked".
            response["Checked"] = response.StatusCode == HttpStatusCode.OK;
        }

        public void Process(ResponseEntry response, Dictionary<string, string> result)
        {
            // requestInfo must already point at the originating request, as Main sets it; if no
            // depth had been set the value would be "0".
            result["depth"] = response.requestInfo.TryGetProperty("depth", "0");
        }

        public void ModifyDownloadFile(DownloadFile downloadFile)
        {
            // Setting Cancel is the only signal Main checks to skip a file, so executables never
            // get a download request.
            if (downloadFile.FileName.EndsWith(".exe"))
            {
                downloadFile.Cancel = true;
            }
            else
            {
                downloadFile.FinalDownloadUrl = downloadFile.DownlaodUrl + "?mirror=1";
            }
        }

        public void BeforeDownload(RequestEntry request)
        {
            request.Headers["Accept"] = "application/octet-stream";
        }
    }

    public class Program
    {
        /// <summary>
        /// 扮演一次爬虫的角色，不访问网络
        /// </summary>
        public static void Main(string[] args)
        {
            ExamplePlugin plugin = new ExamplePlugin();
            RequestEntry request = new RequestEntry();
            request.Method = "GET";
            // The first argument replaces the default start URL and must be absolute, because the
            // response URI is later built from it with new Uri.
            request.Url = args.Length > 0 ? args[0] : "http://example.com/list";
            // With the fixed body below, "<title>" is found at 6, so start is 6 + 7 = 13;
            // "</title>" is at 22, so the substring has length 9 and gives "File list".
            request.Parser = delegate(ResponseEntry r)
            {
                int start = r.RawText.IndexOf("<title>") + "<title>".Length;
                r["Title"] = r.RawText.Substring(start, r.RawText.IndexOf("</title>") - start);
            };
            plugin.BeforeRequest(request);
            // The int overload of TryGetProperty is chosen by the default 0, so depth prints as 1.
            Console.WriteLine("BeforeRequest: {0} {1}, User-Agent: {2}, depth: {3}", request.Method, request.Url, request.Headers["user-agent"], request.TryGetProperty("depth", 0));

            ResponseEntry response = new ResponseEntry();
            // Linking back to the request is what lets Process reach request properties such as
            // depth.
            response.requestInfo = request;
            response.Method = request.Method;
            response.Url = request.Url;
            response.ResponseUri = new Uri(request.Url);
            response.StatusCode = HttpStatusCode.OK;
            response.ContentType = "text/html";
            response.RawText = "<html><title>File list</title></html>";
            plugin.AfterResponse(response);
            Console.WriteLine("AfterResponse: checked: {0}", response.TryGetProperty("checked", false));

            // The parser runs after AfterResponse and writes its title into the same response
            // object.
            request.Parser(response);
            Console.WriteLine("Parser: title: {0}", response["title"]);

            Dictionary<string, string> result = new Dictionary<string, string>();
            // The title is copied as a string, falling back to "" if the parser stored nothing.
            result["title"] = response.TryGetProperty("title", "");
            plugin.Process(response, result);
            foreach (KeyValuePair<string, string> kvp in result)
            {
                Console.WriteLine("Process: result {0} = {1}", kvp.Key, kvp.Value);
            }

            foreach (string name in new string[] { "report.pdf", "setup.exe" })
            {
                DownloadFile file = new DownloadFile();
                file.FileName = name;
                file.DownlaodUrl = new Uri(response.ResponseUri, name).ToString();
                file.PageUrl = request.Url;
                plugin.ModifyDownloadFile(file);
                if (file.Cancel)
                {
                    Console.WriteLine("ModifyDownloadFile: {0} cancelled, not downloaded", file.DownlaodUrl);
                    continue;
                }
                Console.WriteLine("ModifyDownloadFile: {0} -> {1}", file.DownlaodUrl, file.FinalDownloadUrl);

                RequestEntry download = new RequestEntry();
                download.Method = "GET";
                download.Url = file.FinalDownloadUrl;
                // The referer is the page on which the file was found, not the file's own URL.
                download.Referer = file.PageUrl;
                plugin.BeforeDownload(download);
                Console.WriteLine("BeforeDownload: {0}, Accept: {1}", download.Url, download.Headers["accept"]);
            }
        }
    }
}
