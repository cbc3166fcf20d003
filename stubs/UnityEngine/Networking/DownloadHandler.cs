// Stand-in for Unity's DownloadHandler: holds the body of a UnityWebRequest's response.
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }

        /// <summary>The body as UTF-8 text; null before the response arrived.</summary>
        public string text
        {
            get { return data == null ? null : Encoding.UTF8.GetString(data); }
        }
    }
}
