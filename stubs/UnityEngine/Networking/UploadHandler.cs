// Stand-in for Unity's UploadHandler: holds the body a UnityWebRequest sends, with its content type.
namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        public byte[] data { get; private set; }
        public string contentType { get; set; }

        public UploadHandler(byte[] data)
        {
            this.data = data;
        }
    }
}
