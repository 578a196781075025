// Stand-in for the Unity engine's assets (UnityEngine): AssetBundle read from a folder, TextAsset, textures, sprites, materials, audio clips, WWW; written for this project's callers.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// A bundle is a folder. A TextAsset is the text of the file whose name without extension is the
    /// asset name; any other asset type is a blank placeholder of that name (art and sound are not kept).
    /// </summary>
    public sealed class AssetBundle : Object
    {
        private readonly Dictionary<string, string> m_Files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

        private AssetBundle(string folder)
        {
            name = Path.GetFileName(folder.TrimEnd('/', '\\'));
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                string fileName = Path.GetFileName(file);
                if (fileName.StartsWith(".")) continue;
                string key = Path.GetFileNameWithoutExtension(file);
                if (!m_Files.ContainsKey(key)) m_Files[key] = file;
            }
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            return new AssetBundleCreateRequest(path);
        }

        internal static AssetBundle Open(string path)
        {
            return Directory.Exists(path) ? new AssetBundle(path) : null;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)LoadAsset(name, typeof(T));
        }

        public Object LoadAsset(string name, Type type)
        {
            if (m_Destroyed) return null;
            string key = type.FullName + "/" + name.ToLowerInvariant();
            Object asset;
            if (m_Loaded.TryGetValue(key, out asset) && asset) return asset;
            asset = CreateAsset(name, type);
            if (asset != null) m_Loaded[key] = asset;
            return asset;
        }

        private Object CreateAsset(string assetName, Type type)
        {
            if (type == typeof(TextAsset))
            {
                string file;
                if (!m_Files.TryGetValue(assetName, out file)) return null;
                TextAsset text = new TextAsset(File.ReadAllText(file));
                text.name = assetName;
                return text;
            }
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                return new GameObject(assetName, true);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = new GameObject(assetName, true);
                return prefab.AddComponent(type);
            }
            if (type.IsAbstract) return null;
            Object placeholder = (Object)Activator.CreateInstance(type, true);
            placeholder.name = assetName;
            return placeholder;
        }

        /// <summary>Unloads the bundle; with unloadAllLoadedObjects the assets taken from it are destroyed too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in m_Loaded.Values) EngineLoop.DestroyNow(asset);
            }
            m_Loaded.Clear();
            EngineLoop.DestroyNow(this);
        }
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        private readonly string m_Path;
        private AssetBundle m_Bundle;

        internal AssetBundleCreateRequest(string path)
        {
            m_Path = path;
        }

        /// <summary>The bundle, or null when there is no folder at the path. Asked before it is done, it loads at once.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                Complete();
                return m_Bundle;
            }
        }

        protected override void Run()
        {
            m_Bundle = AssetBundle.Open(m_Path);
        }
    }

    public sealed class TextAsset : Object
    {
        private readonly string m_Text;

        internal TextAsset(string text)
        {
            m_Text = text;
        }

        public string text { get { return m_Text; } }

    }

    public enum TextureFormat
    {
        DXT1 = 10
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0
    }

    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }
    }

    public sealed class Texture2D : Texture
    {
        internal Texture2D() { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Width = width;
            m_Height = height;
        }
    }

    public class RenderTexture : Texture
    {
        internal RenderTexture() { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            m_Width = width;
            m_Height = height;
        }

        public bool autoGenerateMips { get; set; } = true;

        public bool useMipMap { get; set; }

        /// <summary>No GPU memory is held here, so there is nothing to free.</summary>
        public void Release() { }
    }

    public sealed class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect;
        private Vector2 m_Pivot;

        internal Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.m_Texture = texture;
            sprite.m_Rect = rect;
            sprite.m_Pivot = pivot;
            return sprite;
        }
    }

    public class Material : Object
    {
        internal Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }

        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>A sound; a placeholder clip holds no samples, so its length is 0.</summary>
    public sealed class AudioClip : Object
    {
        internal AudioClip() { }

        public float length { get { return 0f; } }
    }

    /// <summary>A web request. This device has no network: the request ends at once with an error.</summary>
    public class WWW : CustomYieldInstruction
    {
        public WWW(string url)
        {
            error = "Cannot resolve destination host: no network on this device (" + url + ")";
        }

        public bool isDone { get { return true; } }

        public string error { get; private set; }

        public override bool keepWaiting { get { return !isDone; } }

        /// <summary>Nothing was downloaded, so the texture keeps what it had.</summary>
        public void LoadImageIntoTexture(Texture2D texture)
        {
        }
    }
}
