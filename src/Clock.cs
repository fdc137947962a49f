/*
 * Runs a seconds countdown across three Text elements and reports to the game controller through
 * SendMessage. SetTime only sets the value; ticking starts with StartCountdown and stops on
 * PauseCountdown or at zero, when OnTimeUp is sent. After each tick, the clock turns red and
 * blinks once time is at or below WARNING_REMAINING_SECOND, sending OnTimeWarning. It restores its
 * starting colors when time rises above that threshold.
 */
using DG.Tweening;
using Sister.Common;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Clock : MonoBehaviour
{
    /// <summary>
    /// Needs at least three entries; indexes 0 to 2 show minutes, tens of seconds and unit seconds,
    /// and index 0's color is the normal text color.
    /// </summary>
    public Text[] timeTexts;
    public Image clockImage;

    /// <summary>
    /// 剩余多少秒时开始报警
    /// </summary>
    public int WARNING_REMAINING_SECOND = 10;

    private int _remainingCDTime;
    private float _tmpDtTime;
    private bool cdUpdateActive;
    private Tweener clockWarnTweener;
    private Color clockInitColor;
    private Color timeInitColor;
    private bool isWarning;

    void Start()
    {
        // Captures the colors that StopWarningEffect restores, so Start must run before any
        // warning stops.
        clockInitColor = clockImage.color;
        timeInitColor = timeTexts[0].color;
    }

    void Update()
    {
        _tmpDtTime += Time.deltaTime;
        if (_tmpDtTime < 1f)
            return;
        // Subtracting one keeps the remainder, so 1.03 accumulated becomes 0.03 and ticks stay on
        // real seconds; at most one tick happens per frame.
        _tmpDtTime--;
        Countdown();
        // Runs every second even while paused, so AddTime can end a warning without the countdown
        // running.
        ToogleWarningStatus();
    }

    /// <summary>
    /// 根据剩余时间切换报警状态
    /// </summary>
    private void ToogleWarningStatus()
    {
        if (_remainingCDTime <= WARNING_REMAINING_SECOND)
        {
            if (!isWarning)
            {
                ShowWarningEffect();
            }
        }
        else if (isWarning)
        {
            StopWarningEffect();
        }
    }

    private void Countdown()
    {
        if (!cdUpdateActive)
            return;
        // Passes false, so the per-second tick spawns no sink label.
        ReduceTime(1, false);
    }

    public void SetTime(int time)
    {
        _remainingCDTime = time;
        UpdateTimeTexts(SplitSecond(_remainingCDTime));
    }

    private void UpdateTimeTexts(int[] times)
    {
        timeTexts[0].text = times[0].ToString();
        timeTexts[1].text = times[1].ToString();
        timeTexts[2].text = times[2].ToString();
    }

    private void SetTextsColor(Color color)
    {
        timeTexts[0].color = color;
        timeTexts[1].color = color;
        timeTexts[2].color = color;
    }

    public void AddTime(int time, bool showEffect = true)
    {
        _remainingCDTime += time;
        UpdateTimeTexts(SplitSecond(_remainingCDTime));
        if (showEffect)
        {
            ShowFloatingText(string.Format("+{0}", time));
        }
    }

    public void ReduceTime(int time, bool showEffect = true)
    {
        _remainingCDTime -= time;
        // Clamps at zero and stops ticking; OnTimeUp is sent on every call that reaches zero,
        // before the texts refresh.
        if (_remainingCDTime <= 0)
        {
            _remainingCDTime = 0;
            cdUpdateActive = false;
            Timeup();
        }
        UpdateTimeTexts(SplitSecond(_remainingCDTime));
        if (showEffect)
        {
            ShowSinkText(string.Format("-{0}", time));
        }
    }

    private void ShowFloatingText(string text)
    {
        FloatingEffect effect = Instantiate<FloatingEffect>(Prefabs.instance.floatingText);
        effect.transform.SetParent(transform.parent);
        effect.transform.localScale = Vector3.one;
        effect.transform.position = transform.position;
        effect.Float(transform.position, text);
    }

    private void ShowSinkText(string text)
    {
        SinkEffect effect = Instantiate<SinkEffect>(Prefabs.instance.sinkText);
        effect.transform.SetParent(transform.parent);
        effect.transform.localScale = Vector3.one;
        effect.transform.position = transform.position;
        effect.Sink(transform.position, text);
    }

    private void Timeup()
    {
        Util.FindGameController().SendMessage("OnTimeUp");
    }

    private void TimeWarning()
    {
        Util.FindGameController().SendMessage("OnTimeWarning", GetRemainingTime());
    }

    private static string Second2String(int second)
    {
        TimeSpan span = new TimeSpan(0, 0, second);
        if (span.Hours > 0)
        {
            // 3700 seconds gives "01:01:40"; below an hour, 75 gives "01:15".
            return string.Format("{0:D2}:{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
        }
        return string.Format("{0:D2}:{1:D2}", span.Minutes, span.Seconds);
    }

    /// <summary>
    /// 拆分为 分钟、秒十位、秒个位
    /// </summary>
    private static int[] SplitSecond(int second)
    {
        TimeSpan span = new TimeSpan(0, 0, second);
        // Hours are not shown: 75 becomes {1, 1, 5} and 3700 becomes {1, 4, 0}.
        return new int[] { span.Minutes, span.Seconds / 10, span.Seconds % 10 };
    }

    public void StartCountdown()
    {
        // A clock at zero has timed out and does not count down again.
        cdUpdateActive = _remainingCDTime > 0;
    }

    public void PauseCountdown()
    {
        cdUpdateActive = false;
    }

    public int GetRemainingTime()
    {
        return _remainingCDTime;
    }

    public void ShowWarningEffect()
    {
        if (isWarning)
            return;
        SetTextsColor(Color.red);
        if (clockWarnTweener != null && clockWarnTweener.IsPlaying())
            return;
        // Blends the image toward red over 0.2 s and back, looping without end (Yoyo, -1), until
        // StopWarningEffect kills it.
        clockWarnTweener = clockImage.DOBlendableColor(Color.red, 0.2f).SetLoops(-1, LoopType.Yoyo);
        isWarning = true;
        TimeWarning();
    }

    public void StopWarningEffect()
    {
        // Kills the blink only if it is playing, then resets the colors either way.
        if (clockWarnTweener != null && clockWarnTweener.IsPlaying())
        {
            clockWarnTweener.Kill();
            clockWarnTweener = null;
        }
        clockImage.color = clockInitColor;
        SetTextsColor(timeInitColor);
        isWarning = false;
    }
}
