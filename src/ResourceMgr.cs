/*
 * Lazy singleton, with a private constructor, over Unity's Resources folder: loads text assets,
 * instantiates prefabs under the UI root by default, parses JSON tables from TableJSON/, and
 * builds sprites from image files read outside Resources.
 */
using System.IO;
using UnityEngine;

//Resources目录下资源管理器
public class ResourceMgr
{
    static ResourceMgr _ins;
    ResourceMgr() { }
    public static ResourceMgr Ins
    {
        get
        {
            if(null == _ins)
            {
                _ins = new ResourceMgr();
            }
            return _ins;
        }
    }
    //加载一个文本文件
    public TextAsset LoadTextAsset(string path, bool isSilence = false)
    {
        TextAsset asset = Resources.Load(path) as TextAsset;
        // isSilence only suppresses the log; a miss returns null either way.
        if (null == asset && false == isSilence)
        {
            Debug.LogError("读取文本失败 path = " + path);
        }
        return asset;
    }

    //创建一个预设体
    public GameObject LoadPrefab(string prefabPath, GameObject parentObj = null)
    {
        GameObject prefab = Resources.Load(prefabPath) as GameObject;
        if (null == prefab)
        {
            Debug.LogErrorFormat("创建预设体失败 prefabPath = {0}", prefabPath);
            return null;
        }

        if (null == parentObj)
        {
            parentObj = UIMainRoot.Ins.uiRoot;
        }
        return MonoBehaviour.Instantiate(prefab, parentObj.transform);
    }

    //加载表格文件
    public static Newtonsoft.Json.Linq.JObject LoadTableJson(string tableName)
    {
        TextAsset temp = Resources.Load<TextAsset>("TableJSON/" + tableName);
        if (temp != null)
        {
            // The cast requires the JSON's top level to be an object; a top-level array
            // deserializes to a JArray and the cast throws.
            return (Newtonsoft.Json.Linq.JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(temp.text);
        }
        return null;
    }

    //加载外部img
    public Sprite LoadExternalSprite(string path, int width, int height)
    {
        FileStream fileStream = new FileStream(path, FileMode.Open);
        byte[] bytes = new byte[fileStream.Length];
        fileStream.Read(bytes, 0, (int)fileStream.Length);
        fileStream.Close();
        fileStream.Dispose();
        fileStream = null;
        //创建纹理
        Texture2D texture = new Texture2D(width, height);
        // LoadImage resizes the texture to the image's own dimensions, which is why the sprite
        // rect reads texture.width and height rather than the width and height arguments.
        texture.LoadImage(bytes);

        // 转换为图片
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }
}
