/*
 * Checks CoroutineMgr timing with frames of 0.2, 0.2 and 0.1 s: the 0.5 s call and the three-frame
 * call both wait until the third frame, when time reaches 0.5, and a zero time runs at once with a
 * warning.
 */
using UnityEngine;
using Xunit;

public class CoroutineTests : SceneTest
{
    [Fact]
    public void CoroutineMgr_runs_after_its_time_or_frames()
    {
        new GameObject("GAME_SYSTEM_ONLY").AddComponent<CoroutineMgr>();
        int timed = 0, framed = 0, direct = 0;
        CoroutineMgr.Ins.RunCoroutine(0.5, () => timed++);
        CoroutineMgr.Ins.RunCoroutineAtEndOfMoreFrame(3, () => framed++);
        Frames(2, 0.2f);
        Assert.Equal((0, 0), (timed, framed));
        Frames(1, 0.1f);
        Assert.Equal((1, 1), (timed, framed));
        CoroutineMgr.Ins.RunCoroutine(0, () => direct++);
        Assert.Equal(1, direct);
        Assert.Contains("Warning: 固定时间后的协程 传入时间[0]有误 直接执行方法", log);
    }
}
