/*
 * Checks ITweenHelper tweens against SceneTest frames of 0.25 s: values move linearly from start
 * to end, the callback runs once at the end, and pause, resume and stop act per object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TweenTests : SceneTest
{
    [Fact]
    public void LocalPositionTo_moves_linearly_and_calls_back_once()
    {
        GameObject go = new GameObject("Mover");
        int done = 0;
        ITweenHelper.LocalPositionTo(go, new Vector3(100, -40, 0), 1, () => done++);
        Frames(2);
        // Two frames are 0.5 s of the 1 s move, half of (100, -40).
        Assert.Equal(new Vector3(50, -20, 0), go.transform.localPosition);
        Frames(2);
        Assert.Equal(new Vector3(100, -40, 0), go.transform.localPosition);
        Frames(2);
        Assert.Equal(1, done);
    }

    [Fact]
    public void ImageFillValue_and_SliderValueChange_go_from_to_then_call_back()
    {
        GameObject go = new GameObject("Bar", typeof(Image), typeof(Slider));
        Image image = go.GetComponent<Image>();
        Slider slider = go.GetComponent<Slider>();
        // Raised first, since the stub Slider clamps value to its default 0 to 1 range.
        slider.maxValue = 10;
        int done = 0;
        ITweenHelper.ImageFillValue(go, 1, 1, 0, () => done++);
        // The arguments read as time, start and end: the bar goes 1 to 0 over 1 s and the slider 2
        // to 10 over 2 s, giving 4 and 6 at 0.5 s and 1 s; done becomes 1, then 11.
        ITweenHelper.SliderValueChange(go, 2, 2, 10, () => done += 10);
        Frames(2);
        Assert.Equal((0.5f, 4f, 0), (image.fillAmount, slider.value, done));
        Frames(2);
        Assert.Equal((0f, 6f, 1), (image.fillAmount, slider.value, done));
        Frames(4);
        Assert.Equal((0f, 10f, 11), (image.fillAmount, slider.value, done));
    }

    [Fact]
    public void Pause_holds_Resume_goes_on_and_Stop_ends_without_callback()
    {
        GameObject go = new GameObject("Mover");
        int done = 0;
        ITweenHelper.LocalPositionTo(go, new Vector3(100, 0, 0), 1, () => done++);
        Frames(1);
        ITweenHelper.Pause(go);
        // Paused frames do not count, so after resume one frame moves from 25 to 50; Stop then
        // holds 50 and skips the callback.
        Frames(3);
        Assert.Equal(25, go.transform.localPosition.x);
        ITweenHelper.Resume(go);
        Frames(1);
        Assert.Equal(50, go.transform.localPosition.x);
        ITweenHelper.Stop(go);
        Frames(4);
        Assert.Equal((50f, 0), (go.transform.localPosition.x, done));

        log.Clear();
        ITweenHelper.Pause(null);
        ITweenHelper.Resume(null);
        ITweenHelper.Stop(null);
        ITweenHelper.LocalPositionTo(null, new Vector3(0, 0, 0), 1);
        ITweenHelper.ImageFillValue(null, 1, 0, 1);
        ITweenHelper.SliderValueChange(null, 1, 0, 1);
        // The six null calls log six errors between them.
        Assert.Equal(6, NewErrors());
    }
}
