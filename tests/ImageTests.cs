/*
 * Checks the screenshot, maze map and image helpers through the files they write and the log. PNG
 * sizes are read back from the file header; rect shots and maze pictures appear only after a
 * frame, while the full shot and the maze Lua text are written at once.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ImageTests : SceneTest
{
    public ImageTests()
    {
        // The UI objects here come from Make, which parents them under UIMainRoot.Ins.uiRoot; the
        // start scene is built before each test.
        Program.BuildStartScene();
    }

    static (int, int) PngSize(string path)
    {
        byte[] png = File.ReadAllBytes(path);
        // A PNG starts with an 8-byte signature and then the IHDR chunk's length and type, so
        // width and height are the big-endian ints at bytes 16 and 20.
        return (BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
    }

    [Fact]
    public void CaptureScreenShotByFull_writes_a_screen_sized_PNG()
    {
        Screen.SetResolution(1920, 1080, false);
        string path = Path.Combine(Root, "full.png");
        GameSystemHelper.CaptureScreenShotByFull(path);
        Assert.Equal((1920, 1080), PngSize(path));
    }

    [Fact]
    public void CaptureScreenShotByRect_writes_the_scaled_rect_at_the_end_of_the_frame()
    {
        Screen.SetResolution(1920, 1080, false);
        GameObject go = Make("Shot", null);
        GameObjectHelper.SetSize(go, 200, 100);
        string path = Path.Combine(Root, "rect.png");
        string none = Path.Combine(Root, "none.png");
        File.Delete(path);
        File.Delete(none);
        GameSystemHelper.CaptureScreenShotByRect(go, path);
        GameSystemHelper.CaptureScreenShotByRect(null, none);
        Assert.False(File.Exists(path));
        Frames(1);
        // 200 x 100 UI units become 300 x 150 pixels, a factor of 1.5, which is 1920/1280 and
        // 1080/720.
        Assert.Equal((300, 150), PngSize(path));
        Assert.False(File.Exists(none));
        Assert.Equal(1, Count("截图失败 传入了空的GameObject"));
    }

    [Fact]
    public void Maze_maps_are_saved_and_loaded_up_to_the_first_gap()
    {
        LuaHelper.DestroyLuaEnv();
        string dir = Application.persistentDataPath + "/MapData/MazeMap/";
        if (Directory.Exists(dir))
        {
            Directory.Delete(dir, true);
        }
        GameObject go = Make("Map", null);
        GameObjectHelper.SetSize(go, 64, 32);
        foreach (int index in new[] { 1, 2, 4 })
        {
            // Slots 1, 2 and 4 leave a gap at 3; the {0} {1} {2} in the Lua text are filled with
            // the picture path, width and height, as the next line reads back.
            GameSystemHelper.SaveMazeEditMapData(index, "print('map " + index + " {0} {1} {2}')", go);
        }
        Assert.Equal("print('map 1 " + dir + "MazeMap1.png 64 32')", File.ReadAllText(dir + "MazeMap1.lua"));
        Assert.False(File.Exists(dir + "MazeMap1.png"));
        Frames(1);
        Assert.Equal((64, 32), PngSize(dir + "MazeMap4.png"));
        GameSystemHelper.LoadMazeEditMapData();
        // Loading all maps stops at the gap, so map 4 runs only when asked for by its index.
        Assert.Equal((1, 1, 0), (Count("map 1 "), Count("map 2 "), Count("map 4 ")));
        GameSystemHelper.LoadMazeEditMapDataByIndex(4);
        Assert.Equal((1, 1, 1), (Count("map 1 "), Count("map 2 "), Count("map 4 ")));
    }

    [Fact]
    public void Images_come_from_disk_or_Resources_at_their_own_size()
    {
        GameObject go = Make("Icon", null, typeof(Image));
        Image image = go.GetComponent<Image>();
        GameObjectHelper.SetExternalImage(go, Path.Combine(Root, "Data/Resources/Images/Icon.png"), 50, 50);
        // The sprite keeps the file's 3 x 2 pixels whatever the 50, 50 given here.
        Assert.Equal(new Vector2(3, 2), image.sprite.rect.size);
        image.sprite = null;
        GameObjectHelper.SetImage(go, "Images/Icon");
        GameObjectHelper.SetImageNativeSize(go);
        Assert.Equal(new Vector2(3, 2), GameObjectHelper.GetSize(go));
        // Vector3 colours are 0 to 255 and divided by 255 (51 gives 0.2), with alpha 1 unless an
        // alpha is passed; a Color is used as given.
        GameObjectHelper.SetImageColor(go, new Vector3(255, 0, 51));
        Assert.Equal(new Color(1, 0, 0.2f, 1), image.color);
        GameObjectHelper.SetImageColor(go, new Vector3(255, 0, 51), 0);
        Assert.Equal(new Color(1, 0, 0.2f, 0), image.color);
        GameObjectHelper.SetImageColor(go, new Color(0, 1, 0, 0.5f));
        Assert.Equal(new Color(0, 1, 0, 0.5f), image.color);
        Assert.Empty(log.FindAll(line => line.StartsWith("Error")));
        GameObjectHelper.SetImage(go, "Images/Missing");
        Assert.Contains("Error: 读取图片失败 path = [Images/Missing]", log);
    }
}
