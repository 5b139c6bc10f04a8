// Stand-in for Unity's AssetBundle types: no bundles ship, so loading reports Unity's error and gives null; the rest is what an empty bundle would answer.
namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            Debug.LogError("Failed to read data for the AssetBundle 'Memory'.");
            return null;
        }

        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) => new AssetBundleCreateRequest { assetBundle = LoadFromMemory(binary), isDone = true };

        public T LoadAsset<T>(string name) where T : Object => null;

        public AssetBundleRequest LoadAllAssetsAsync() => new AssetBundleRequest { isDone = true };
    }

    public class AssetBundleManifest : Object
    {
        public string[] GetAllAssetBundles() => new string[0];
        public string[] GetAllDependencies(string assetBundleName) => new string[0];
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object[] allAssets { get; internal set; } = new Object[0];
    }
}
