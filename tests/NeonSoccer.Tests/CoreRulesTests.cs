using UnityEngine;
using Xunit;

public class CoreRulesTests
{
    [Fact]
    public void ATimerFiresOnceResetsAndRestoresItsSavedValue()
    {
        int fired = 0;
        RealTimeTimer timer = new RealTimeTimer(2f, TimeUnit.MINUTES, false, () => fired++);
        timer.Update(119f);
        Assert.False(timer.IsTimeReached());
        timer.Update(2f);
        timer.Update(60f);
        Assert.True(timer.IsTimeReached());
        Assert.Equal(1, fired);

        timer.ResetTimer();
        Assert.False(timer.IsTimeReached());
        Assert.Equal(2f, timer.GetCurrentTimer());

        RealTimeTimer restored = new RealTimeTimer(2f, TimeUnit.MINUTES, false, null);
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

        fade.PrepareToFade(1f, 0.2f, 0.5f, false, () => finished++);
        fade.UpdateFade(0.25f);
        Assert.InRange(group.alpha, 0.59f, 0.61f);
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
        counter.Init(1f, 100, 1337, () => finished++);
        counter.StartAnimation();
        counter.UpdateState(0.5f);
        Assert.InRange(counter.GetCurrentCounter(), 101, 1336);
        counter.UpdateState(0.7f);
        Assert.Equal(1337, counter.GetCurrentCounter());
        Assert.False(counter.IsAnimating());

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
        Assert.Equal("1,250", Converter.GetThousandsFormatted(1250));
        Assert.Equal("950", Converter.GetThousandsFormatted(950));
        Assert.Equal("45:07", Converter.GetFormattedMinutesAndSeconds(2707.9f));
        Assert.Equal("00:00", Converter.GetFormattedMinutesAndSeconds(0f));
    }
}
