/*
 * Loads asset bundles from streaming assets, caches their assets by runtime type and name, and
 * reports overall loading progress. Start fetches the manifest bundle and then starts one
 * LoadAssetBundle coroutine per bundle and per dependency. The loaded and loading lists keep each
 * bundle to a single load. ParseObj files each parsed asset into resourceDic, which GetResource,
 * LoadSprite and LoadResources also read or fill. File reads go through GetRequestData, and the
 * persistent-data helpers prefer a local copy to the streaming one.
 */
using System;
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

public class ResourceManager : MonoSingleton<ResourceManager>
{
    /// <summary>
    /// The outer key is the asset's exact runtime type and the inner key is its name; a later asset
    /// with the same type and name replaces the earlier one.
    /// </summary>
    private readonly Dictionary<Type, Dictionary<string, UnityEngine.Object>> resourceDic =
        new Dictionary<Type, Dictionary<string, UnityEngine.Object>>();

    /// <summary>
    /// A bundle name stays in loadingAssetBundles from the start of its load until it finishes or
    /// fails, and moves to loadedAssetBundles only on success.
    /// </summary>
    private readonly List<string> loadedAssetBundles = new List<string>();
    private readonly List<string> loadingAssetBundles = new List<string>();
    /// <summary>
    /// Per-bundle progress on a 0 to 2 scale: the first half follows LoadAllAssetsAsync, the second
    /// half follows parsing, and exactly 2 marks the bundle as done.
    /// </summary>
    private readonly Dictionary<string, float> loadProgresses = new Dictionary<string, float>();

    [HideInInspector]public float loadPercent;

    public override void Awake()
    {
        base.Awake();
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(
            GetRequestData<byte[]>(
                GetStreamUrl("Android.u"),
                stream => {
                    FileUtility.Encypt(ref stream);
                    AssetBundle theLoadedAssetBundle = AssetBundle.LoadFromMemory(stream);
                    AssetBundleManifest manifset = theLoadedAssetBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
                    string[] assetBundleInfos = manifset.GetAllAssetBundles();
                    // Dependencies start before the bundle that needs them. A dependency shared by
                    // several bundles enters the loading list during its first start, before any
                    // yield, so later starts exit at once.
                    foreach (var item in assetBundleInfos)
                    {
                        string[] depend = manifset.GetAllDependencies(item);
                        if (depend.Length > 0)
                        {
                            foreach (var ite in depend)
                            {
                                StartCoroutine(LoadAssetBundle(ite));
                            }
                        }
                        StartCoroutine(LoadAssetBundle(item));
                    }
                }
            )
        );
        // Runs while the manifest request is still pending, so the Avatars sprites are cached
        // before any bundle asset.
        LoadResources();
    }

    /// <summary>
    /// Only LoadAssetBundle calls this, and only after adding an entry, so the count is at least
    /// one; with two bundles at 2 and 0.5 the result is 2.5 / 4 = 0.625.
    /// </summary>
    void UpdateProgress()
    {
        float val = 0;
        foreach (var item in loadProgresses.Values)
        {
            val += item;
        }
        // Each bundle counts up to 2, so all done gives 1.
        loadPercent = val / (loadProgresses.Count * 2f);
    }

    private IEnumerator LoadAssetBundle(string assetBundleInfo)
    {
        if (loadedAssetBundles.Contains(assetBundleInfo) || loadingAssetBundles.Contains(assetBundleInfo))
            yield break;
        // An entry added here stays when the request fails; it then remains at 0 and still counts
        // in the loadPercent denominator.
        if (!loadProgresses.ContainsKey(assetBundleInfo))
            loadProgresses.Add(assetBundleInfo, 0);
        loadingAssetBundles.Add(assetBundleInfo);
        byte[] stream = null;
        yield return StartCoroutine(GetRequestData<byte[]>(GetStreamUrl(assetBundleInfo + ".u"),tmpStream=> stream = tmpStream));
        // A failed request never calls back: the load ends and the bundle leaves the loading
        // list, so a later request for it starts again.
        if (stream == null)
        {
            loadingAssetBundles.Remove(assetBundleInfo);
            yield break;
        }
        FileUtility.Encypt(ref stream);
        AssetBundleCreateRequest createRequest = AssetBundle.LoadFromMemoryAsync(stream);
        while (!createRequest.isDone)
            yield return null;
        AssetBundleRequest request = createRequest.assetBundle.LoadAllAssetsAsync();
        while (!request.isDone)
        {
            loadProgresses[assetBundleInfo] = request.progress;
            UpdateProgress();
            yield return null;
        }

        // Bundles whose name contains "dependent", and bundles with no assets, are loaded but not
        // parsed, so GetResource never finds their assets.
        if (!createRequest.assetBundle.name.Contains("dependent") && request.allAssets.Length > 0)
        {
            int parseCount = 0;
            // With 40 assets each step adds 0.025, so parsing adds 1 in total; the coroutine
            // yields after every 10 assets to spread parsing over frames.
            float step = 1 / (float)request.allAssets.Length;
            foreach (var ut in request.allAssets)
            {
                parseCount++;
                ParseObj(ut);
                loadProgresses[assetBundleInfo] += step;
                if (parseCount >= 10)
                {
                    parseCount = 0;
                    UpdateProgress();
                    yield return null;
                }
            }
        }
        else
        {
            UpdateProgress();
        }
        yield return null;
        loadedAssetBundles.Add(assetBundleInfo);
        loadingAssetBundles.Remove(assetBundleInfo);
        // Setting exactly 2 removes any rounding left by the step sums and marks the bundle
        // complete for GetAssetLoadProgress.
        loadProgresses[assetBundleInfo] = 2.0f;
        UpdateProgress();
        yield return null;
    }

    /// <summary>
    /// Returns a bundle's progress from 0 to 1; the name must already be in loadProgresses, because
    /// the indexer throws KeyNotFoundException otherwise.
    /// </summary>
    public float GetAssetLoadProgress(string assetInfo)
    {
        return loadProgresses[assetInfo] / 2f;
    }

    /// <summary>
    /// Lookup uses the exact stored type, so a base-class T does not find an asset stored under a
    /// derived type; returns default when the type or name is absent.
    /// </summary>
    public T GetResource<T>(string name)
    {
        if (resourceDic.ContainsKey(typeof(T)))
        {
            if (resourceDic[typeof(T)].ContainsKey(name))
                return (T)(object)resourceDic[typeof(T)][name];
        }

        return default;
    }

    /// <summary>
    /// A cached sprite goes straight to the callback and an uncached URL starts a download; a
    /// cached URL with a null callback does nothing.
    /// </summary>
    public void LoadSprite(string url,Action<Sprite> callback)
    {
        if (!resourceDic.ContainsKey(typeof(Sprite)))
        {
            resourceDic.Add(typeof(Sprite), new Dictionary<string, UnityEngine.Object>());
        }
        if (resourceDic[typeof(Sprite)].ContainsKey(url)&&callback!=null)
        {
            callback((Sprite)resourceDic[typeof(Sprite)][url]);
            return;
        }
        if (!resourceDic[typeof(Sprite)].ContainsKey(url))
            StartCoroutine(DownloaderImage(url, callback));
    }

    public void LoadResources()
    {
        // Sprites from Resources/Avatars share the Sprite table with downloaded sprites, which are
        // keyed by their URL.
        Sprite[] sps = Resources.LoadAll<Sprite>("Avatars");
        if (!resourceDic.ContainsKey(typeof(Sprite)))
        {
            resourceDic.Add(typeof(Sprite), new Dictionary<string, UnityEngine.Object>());
        }
        foreach (var item in sps)
        {
            if (resourceDic[typeof(Sprite)].ContainsKey(item.name))
                resourceDic[typeof(Sprite)][item.name] = item;
            else
                resourceDic[typeof(Sprite)].Add(item.name, item);
        }
    }

    /// <summary>
    /// The whole texture becomes one sprite pivoted at its centre. It is cached under the URL only
    /// when a callback was given, and a network error passes null to the callback.
    /// </summary>
    private IEnumerator DownloaderImage(string url, Action<Sprite> callback)
    {
        using (UnityWebRequest request = new UnityWebRequest(url))
        {
            request.downloadHandler = new DownloadHandlerTexture(true);
            yield return request.SendWebRequest();

            if (!request.isNetworkError)
            {
                var tex = ((DownloadHandlerTexture)request.downloadHandler).texture;
                Sprite sp = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                if (callback != null)
                {
                    if (!resourceDic.ContainsKey(typeof(Sprite)))
                    {
                        resourceDic.Add(typeof(Sprite), new Dictionary<string, UnityEngine.Object>());
                    }
                    resourceDic[typeof(Sprite)][url] = sp;
                    callback(sp);
                }
            }
            else
            {
                Debug.Log(request.error);
                callback?.Invoke(null);
            }
        }
    }
    

    private void ParseObj(UnityEngine.Object obj)
    {
        if (!resourceDic.ContainsKey(obj.GetType()))
        {
            resourceDic.Add(obj.GetType(), new Dictionary<string, UnityEngine.Object>());
        }

        if (resourceDic[obj.GetType()].ContainsKey(obj.name))
            resourceDic[obj.GetType()][obj.name] = obj;
        else
            resourceDic[obj.GetType()].Add(obj.name, obj);
    }

    /// <summary>
    /// Supports byte[], Texture2D and string; for any other T the callback gets default at once and
    /// no request is sent.
    /// </summary>
    private IEnumerator GetRequestData<T>(string url,Action<T> callback)
    {
        using (UnityWebRequest request = new UnityWebRequest(url))
        {
            if (typeof(T) == typeof(byte[]))
            {
                request.downloadHandler = new DownloadHandlerBuffer();
            }
            else if(typeof(T)==typeof(Texture2D))
            {
                request.downloadHandler = new DownloadHandlerTexture();
            }
            else if (typeof(T) == typeof(string))
            {
                request.downloadHandler = new DownloadHandlerBuffer();
            }
            else
            {
                callback?.Invoke(default);
                yield break;
            }

            yield return request.SendWebRequest();
            while (!request.isDone)
            {
                yield return null;
            }
             // On a network error the callback is never invoked. LoadAssetBundle then finds no
             // stream and gives the bundle up.
             if (!request.isNetworkError)
            {
                if (callback!=null)
                {
                    if (typeof(T) == typeof(byte[]))
                    {
                        callback((T)Convert.ChangeType(request.downloadHandler.data,typeof(T)));
                    }
                    else if (typeof(T) == typeof(Texture2D))
                    {
                        callback((T)Convert.ChangeType(((DownloadHandlerTexture)request.downloadHandler).texture, typeof(T)));
                    }
                    else if (typeof(T) == typeof(string))
                    {
                        callback((T)Convert.ChangeType(request.downloadHandler.text, typeof(T)));
                    }
                }
            }

        }
        yield return null;
    }

    private string GetStreamUrl(string path)
    {
        path = Application.streamingAssetsPath + "/" + path;
        return path;
    }

    /// <summary>
    /// 将数据存储到本地持久化
    /// </summary>
    public void SaveDataToPersistent(string file, string data)
    {
        // Writes into the persistent data folder and replaces any file of that name; the read
        // helpers below then prefer this copy.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, file), data);
    }

    /// <summary>
    /// 将数据存储到本地持久化
    /// </summary>
    public void SaveDataToPersistent(string file, byte[] data)
    {
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, file), data);
    }

    /// <summary>
    /// 从持久化或者streamAssets中读取数据，优先持久化
    /// </summary>
    public void GetDataFromPersistentOrStream(string file, Action<byte[]> callback)
    {
        // A persistent file is read synchronously, so the callback runs before the method returns.
        // Otherwise it runs in a later frame, or never if the streaming request hits a network
        // error.
        string tmpPath = Path.Combine(Application.persistentDataPath, file);
        if (File.Exists(tmpPath))
        {
            byte[] data = File.ReadAllBytes(tmpPath);
            callback?.Invoke(data);
        }
        else
        {
            StartCoroutine(GetRequestData<byte[]>(
                GetStreamUrl(file),
                (data) =>
                {
                    callback?.Invoke(data);
                }));
        }
    }

    /// <summary>
    /// 从持久化或者streamAssets中读取数据，优先持久化
    /// </summary>
    public void GetDataFromPersistentOrStream(string file, Action<string> callback)
    {
        string tmpPath = Path.Combine(Application.persistentDataPath, file);
        if (File.Exists(tmpPath))
        {
            string data = File.ReadAllText(tmpPath);
            callback?.Invoke(data);
        }
        else
        {
            StartCoroutine(GetRequestData<string>(
                GetStreamUrl(file),
                (data) =>
                {
                    callback?.Invoke(data);
                }));
        }
    }
}
