using UnityEngine;

namespace Welrotec.Core.Display
{
    /// <summary>
    /// Fetches host + file through the engine's web fetch, then dispatches EVENT_HTTP_LOCDCOMPLTE
    /// (the texture from GetTexture) or EVENT_HTTP_ERROR on the next frame.
    /// </summary>
    public class UHttp : DisplayObject
    {
        public const string EVENT_HTTP_LOCDCOMPLTE = "httpLoadComplete";
        public const string EVENT_HTTP_ERROR = "httpError";
        public const int image = 1;

        private WWW request, loaded;

        public void Read(string file, int type, bool cache, bool post, string host)
        {
            request = new WWW(host + file);
        }

        protected override void Update()
        {
            if (request != null && request.isDone)
            {
                loaded = request;
                request = null;
                dispatchEvent(loaded.error == null ? EVENT_HTTP_LOCDCOMPLTE : EVENT_HTTP_ERROR);
            }
            base.Update();
        }

        public Texture GetTexture()
        {
            return loaded == null ? null : loaded.texture;
        }
    }
}
