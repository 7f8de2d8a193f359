using DrawView_CommonLib;
using Newtonsoft.Json.Linq;
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Threading;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Online image search of the resource panel: DownProcess asks the image search service for
    /// one page of results for a keyword and downloads each image, handing its bytes and the
    /// result total to DownLoadCompletedAction; each failed image raises the error count given to
    /// DownLoadAction. Stop drops the results of a search still running.
    /// The service is named by the appSettings key "ImageSearchUrl" ({0} keyword, {1} page,
    /// {2} page size); it answers JSON { "total": n, "urls": [ ... ] }.
    /// </summary>
    public class DownLoadImage
    {
        public const int PageSize = 20;

        public Action<byte[], int> DownLoadCompletedAction;
        public Action<int> DownLoadAction;

        private readonly int m_threadCount;
        private int m_generation;

        public DownLoadImage(int threadCount)
        {
            m_threadCount = Math.Max(1, threadCount);
        }

        public void Stop()
        {
            Interlocked.Increment(ref m_generation);
        }

        public void DownProcess(string keyword, int pageIndex)
        {
            int generation = m_generation;
            int errors = 0;
            JObject result;
            try
            {
                string template = ConfigurationManager.AppSettings["ImageSearchUrl"]
                    ?? CommonHttpWebRequest.m_serviceAddress + "image/search?keyword={0}&pageIndex={1}&pageSize={2}";
                using (WebClient client = new WebClient())
                {
                    client.Encoding = System.Text.Encoding.UTF8;
                    result = JObject.Parse(client.DownloadString(string.Format(template, Uri.EscapeDataString(keyword), pageIndex, PageSize)));
                }
            }
            catch (Exception)
            {
                DownLoadAction?.Invoke(PageSize);
                return;
            }
            int total = (int?)result["total"] ?? 0;
            JArray urls = result["urls"] as JArray ?? new JArray();
            int next = -1;
            ThreadStart work = () =>
            {
                int i;
                while ((i = Interlocked.Increment(ref next)) < urls.Count && generation == m_generation)
                {
                    try
                    {
                        byte[] data;
                        using (WebClient client = new WebClient())
                        {
                            data = client.DownloadData((string)urls[i]);
                        }
                        if (generation == m_generation)
                        {
                            DownLoadCompletedAction?.Invoke(data, total);
                        }
                    }
                    catch (Exception)
                    {
                        DownLoadAction?.Invoke(Interlocked.Increment(ref errors));
                    }
                }
            };
            Thread[] threads = new Thread[m_threadCount];
            for (int t = 0; t < threads.Length; t++)
            {
                threads[t] = new Thread(work) { IsBackground = true };
                threads[t].Start();
            }
            foreach (Thread thread in threads)
            {
                thread.Join();
            }
        }
    }
}
