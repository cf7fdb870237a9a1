// Stand-in for the game engine (not the engine itself): UI components, textures, sprites and the
// WWW download. WWW reads its URL at once; the environment setting WWW_HOST, when set, replaces
// every URL's scheme and host, so a run points the game's downloads at this machine.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class RawImage : Behaviour
    {
        public Texture2D texture;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            if (rect.x < 0 || rect.y < 0 || rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
            {
                throw new ArgumentException("Could not create sprite: " + rect + " lies outside the texture");
            }
            return new Sprite { texture = texture };
        }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        byte[] bytes;
        public string error;

        public WWW(string url)
        {
            try
            {
                string host = Environment.GetEnvironmentVariable("WWW_HOST");
                var uri = new Uri(string.IsNullOrEmpty(host) ? url : host.TrimEnd('/') + new Uri(url).PathAndQuery);
                bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : client.GetByteArrayAsync(uri).Result;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        public string data => bytes == null ? "" : Encoding.UTF8.GetString(bytes);

        // Sizes the texture from the PNG header; pixels are not decoded.
        public void LoadImageIntoTexture(Texture2D texture)
        {
            if (bytes != null && bytes.Length >= 24)
            {
                texture.width = BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16));
                texture.height = BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20));
            }
        }
    }
}
