// Stand-in for the Unity engine's WWW (real HTTP: a GET, or a form POST), WWWForm, Texture2D and Sprite.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task task;
        byte[] data = new byte[0];
        string failure;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            task = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response = form == null ? await client.GetAsync(url)
                        : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    data = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        // The response body is added to the message, while Unity's error gives
                        // only the status code and its name.
                        failure = (int)response.StatusCode + " " + response.ReasonPhrase + (data.Length > 0 ? ": " + Encoding.UTF8.GetString(data) : "");
                    }
                }
                catch (Exception e)
                {
                    failure = e.Message;
                }
            });
        }

        internal void Wait()
        {
            task.Wait(TimeSpan.FromSeconds(30));
        }

        public bool isDone { get { return task.IsCompleted; } }
        public string error { get { return isDone ? failure : null; } }
        /// <summary>
        /// Always read as UTF-8, while Unity's WWW honors a charset named in the response's content
        /// type.
        /// </summary>
        public string text { get { return Encoding.UTF8.GetString(data); } }
        /// <summary>The downloaded image; as in the engine, a small placeholder when the bytes hold none.</summary>
        public Texture2D texture { get { return Texture2D.Decode(data) ?? new Texture2D(8, 8); } }
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }
        byte[] rgba;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            rgba = new byte[width * height * 4];
        }

        /// <summary>The image the bytes hold, or null when they hold none.</summary>
        internal static Texture2D Decode(byte[] bytes)
        {
            try
            {
                ImageResult image = ImageResult.FromMemory(bytes, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                return new Texture2D(image.Width, image.Height) { rgba = image.Data };
            }
            catch (Exception)
            {
                return null;
            }
        }

        public byte[] EncodeToJPG()
        {
            MemoryStream stream = new MemoryStream();
            new ImageWriter().WriteJpg(rgba, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, 75);
            return stream.ToArray();
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>As in the engine, no sprite (an error logged) when the rect is not inside the texture.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            if (rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
            {
                Debug.Log("no sprite: the rect " + rect.width + "x" + rect.height + " at " + rect.x + "," + rect.y + " is not inside the " + texture.width + "x" + texture.height + " texture");
                return null;
            }
            return new Sprite { texture = texture, rect = rect, name = texture.width + "x" + texture.height };
        }
    }
}
