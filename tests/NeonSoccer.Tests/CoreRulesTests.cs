using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class CoreRulesTests
{
    [Fact]
    public void ATimerFiresOnceResetsAndRestoresItsSavedValue()
    {
        int fired = 0;
        // Two minutes are 120 s: 119 s is not enough and 2 more pass it. The further 60 s must not
        // run the callback a second time.
        RealTimeTimer timer = new RealTimeTimer(2f, TimeUnit.MINUTES, false, () => fired++);
        timer.Update(119f);
        Assert.False(timer.IsTimeReached());
        timer.Update(2f);
        timer.Update(60f);
        Assert.True(timer.IsTimeReached());
        Assert.Equal(1, fired);

        timer.ResetTimer();
        Assert.False(timer.IsTimeReached());
        // A reset brings back the full value, in the timer's own unit.
        Assert.Equal(2f, timer.GetCurrentTimer());

        RealTimeTimer restored = new RealTimeTimer(2f, TimeUnit.MINUTES, false, null);
        // A saved 0.5 minute is 30 s: 29 s falls short and 2 more reach it.
        restored.SetCurrentTimer(0.5f);
        restored.Update(29f);
        Assert.False(restored.IsTimeReached());
        restored.Update(2f);
        Assert.True(restored.IsTimeReached());
    }

    [Fact]
    public void AFadeEndsAtItsTargetAndCallsBackOnce()
    {
        GameObject panel = new GameObject("panel");
        CanvasGroup group = panel.AddComponent<CanvasGroup>();
        FadeUI fade = panel.AddComponent<FadeUI>();
        int finished = 0;

        // This fades from 1 to 0.2 over 0.5 s. After 0.25 s it is halfway: 1 - 0.8 × 0.5 = 0.6.
        fade.PrepareToFade(1f, 0.2f, 0.5f, false, () => finished++);
        fade.UpdateFade(0.25f);
        Assert.InRange(group.alpha, 0.59f, 0.61f);
        // These two steps run past the end. The alpha must land exactly on 0.2 and the callback
        // run only once.
        fade.UpdateFade(0.3f);
        fade.UpdateFade(0.3f);

        Assert.Equal(0.2f, group.alpha);
        Assert.Equal(1, finished);
    }

    [Fact]
    public void ACounterEndsExactlyAtItsTargetAndSkipJumpsThere()
    {
        int finished = 0;
        FX_AnimatedCounter counter = new FX_AnimatedCounter();
        // 1.2 s of updates overshoot the 1 s duration. The counter must stop at 1337 and not go
        // past it.
        counter.Init(1f, 100, 1337, () => finished++);
        counter.StartAnimation();
        counter.UpdateState(0.5f);
        Assert.InRange(counter.GetCurrentCounter(), 101, 1336);
        counter.UpdateState(0.7f);
        Assert.Equal(1337, counter.GetCurrentCounter());
        Assert.False(counter.IsAnimating());

        // A second Init reuses the counter. Skip jumps to the target and still runs the callback,
        // making two calls in all.
        counter.Init(1f, 0, 250, () => finished++);
        counter.StartAnimation();
        counter.UpdateState(0.1f);
        counter.Skip();
        Assert.Equal(250, counter.GetCurrentCounter());
        Assert.Equal(2, finished);
    }

    [Fact]
    public void PricesAndTheMatchClockAreFormatted()
    {
        // Thousands take a comma; a number under 1000 has no separator.
        Assert.Equal("1,250", Converter.GetThousandsFormatted(1250));
        Assert.Equal("950", Converter.GetThousandsFormatted(950));
        // 2707.9 s is 45 min 7.9 s. The fraction is dropped, not rounded up to 08.
        Assert.Equal("45:07", Converter.GetFormattedMinutesAndSeconds(2707.9f));
        Assert.Equal("00:00", Converter.GetFormattedMinutesAndSeconds(0f));
    }

    [Fact]
    public void TheLoadingScreenCountsEachStepOfASceneChangeAsAnEqualShare()
    {
        GamePlayer player = Play.ReturningPlayer(Play.NewFolder());
        player.Do("tap btGoToTournaments", "wait 2", "tap btTournament1", "wait 1", "tap btPlay");
        // The percentage is sampled about every 1/30 s until the match scene shows, and each
        // distinct value is kept in order.
        string[] shown = Enumerable.Range(0, 60).Select(i => player.Do("wait 0.0333", "show")).TakeWhile(s => !s.Contains("GAME"))
            .Select(s => s.Split("lbPercentage: ")[1].Split('\n')[0]).Distinct().ToArray();

        // The previous change's last value while the screen fades in, then: the menu unloaded, the timeline loaded, the match scene loading.
        Assert.Equal(new[] { "33%", "66%" }, shown.Skip(1).Take(2));
        Play.NoErrors();
    }

    [Fact]
    public void AScrollReleasedInTheFrameOfItsLastDragStaysWhereItWasDragged()
    {
        GamePlayer player = Play.ReturningPlayer(Play.NewFolder());
        player.Do("tap btGoToStore", "wait 2");
        TouchControllerVelocity scroll = Object.FindObjectOfType<Screen_Store>().scrollController;
        PointerEventData data = new PointerEventData(null);
        data.position = new Vector2(Screen.width / 2f, Screen.height / 2f);
        scroll.OnBeginDrag(data);
        player.Do("wait 0.1");
        data.position += new Vector2(0f, 100f);
        scroll.OnDrag(data);
        // The release comes in the same frame as the last move. The content must not fling on, so
        // 0.5 s later it is still where the drag left it.
        scroll.OnEndDrag(data);
        Vector3 dragged = scroll.GetContentPosition();

        player.Do("wait 0.5");
        Assert.NotEqual(Vector3.zero, dragged);
        Assert.Equal(dragged, scroll.GetContentPosition());
        Play.NoErrors();
    }

    [Fact]
    public void AQuickPairOfTapsAfterALoneTapIsADoubleTap()
    {
        Engine.Reset();
        TouchController touch = new GameObject("touch").AddComponent<TouchController>();
        touch.timeBetweenTaps = 0.3f;
        int doubleTaps = 0;
        System.Action counted = () => doubleTaps++;
        TouchController.OnDoubleTap += counted;
        PointerEventData tap = new PointerEventData(null);

        // The lone tap is followed by 1 s, over the 0.3 s limit, so it pairs with nothing. The
        // next two taps, 0.1 s apart, make the only double tap.
        touch.OnPointerClick(tap);
        Engine.Step(1f);
        touch.OnPointerClick(tap);
        Engine.Step(0.1f);
        touch.OnPointerClick(tap);
        // The event is static, so the handler is removed before it can outlive this object.
        TouchController.OnDoubleTap -= counted;
        Assert.Equal(1, doubleTaps);
    }

    [Fact]
    public void ASpriteAnimationGoesOnToTheFirstFrameOfItsNextState()
    {
        // TURNING_ON goes on to LOOPED, and LOOPED repeats itself. Each 0.1 s update shows one
        // frame, and a new state starts at its frame 0.
        StatesSpriteAnimation slice = GameParts.States(new GameObject("slice"), "TURNING_ON>LOOPED", "LOOPED");
        slice.Init();
        string shown = "";
        for (int i = 0; i < 4; i++)
        {
            slice.UpdateAnimation(0.1f);
            shown += slice.spriteRenderer.sprite.name + " ";
        }
        Assert.Equal("slice_TURNING_ON_1 slice_LOOPED_0 slice_LOOPED_1 slice_LOOPED_0 ", shown);
    }
}
