/*
 * Tracks two video slots, each stored in the user data as the DateTime ticks of its last use, and
 * a slot becomes usable again 24 hours after that time. Display loads both times, and
 * RefreshAvailableVideo counts usable slots, updates the label and fires events. While fewer than
 * two slots are usable, a Time coroutine ticks once per second to show the wait and re-checks when
 * a slot frees up. SeeVideo only picks an event, and RemoveVideo is what consumes a slot.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DisplayUserVideoLeft : UserPropertyDisplayer {

    [SerializeField]
    Text text;

    [SerializeField]
    UnityEvent onVideoAvailable = new UnityEvent();
    [SerializeField]
    UnityEvent onNoVideoAvailable = new UnityEvent();

    [Space(10)]
    [SerializeField]
    UnityEvent onVideo = new UnityEvent();
    [SerializeField]
    UnityEvent onNoVideo = new UnityEvent();

    int availableVideoCount;
    DateTime time1;
    DateTime time2;

    Coroutine coroutine;

    public override void Display(User item) {

        time1 = new DateTime((long)item.Time1);
        time2 = new DateTime((long)item.Time2);

        RefreshAvailableVideo();
    }

    public void SeeVideo() {

        if (availableVideoCount > 0) {

            onVideo.Invoke();

        } else {

            onNoVideo.Invoke();
        }
    }

    public void RemoveVideo() {

        if (availableVideoCount > 0) {

            // Uses slot 1 when it is free, otherwise slot 2, and writes the new time back to the
            // user item.
            if (IsAvailable(time1)) {

                time1 = DateTime.Now;
                Displayer.Item.Time1 = time1.Ticks;
            } else {

                time2 = DateTime.Now;
                Displayer.Item.Time2 = time2.Ticks;
            }

            RefreshAvailableVideo();
        }
    }

    void RefreshAvailableVideo() {

        availableVideoCount = (IsAvailable(time1) ? 1 : 0) + (IsAvailable(time2) ? 1 : 0);

        if (availableVideoCount > 0) {

            text.text = "Video left : " + availableVideoCount;
            onVideoAvailable.Invoke();
        } else {

            onNoVideoAvailable.Invoke();
        }

        // Any running timer is stopped first, so at most one Time coroutine runs.
        if (availableVideoCount < 2) {

            if (coroutine != null) {

                StopCoroutine(coroutine);
                coroutine = null;
            }

            coroutine = StartCoroutine(Time());
        }
    }

    TimeSpan TimeSpanWithCurrentTime(DateTime dateTime) {

        return TimeSpan.FromTicks(DateTime.Now.Ticks - dateTime.Ticks);
    }

    TimeSpan WaitingTimeSpan(DateTime dateTime) {

        // The remaining wait is 24 hours minus the elapsed time, and it goes negative once the
        // slot is free.
        return TimeSpan.FromTicks(24 * TimeSpan.TicksPerHour - TimeSpanWithCurrentTime(dateTime).Ticks);
    }

    bool IsAvailable(DateTime dateTime) {

        return TimeSpanWithCurrentTime(dateTime).Ticks >= 24 * TimeSpan.TicksPerHour;
    }

    DateTime SmallerTimeSpanWithCurrentTime(DateTime time1, DateTime time2) {

        // Returns the time with the longer elapsed span, which is the slot whose wait ends
        // soonest.
        return TimeSpanWithCurrentTime(time1).Ticks > TimeSpanWithCurrentTime(time2).Ticks ? time1 : time2;
    }

    IEnumerator Time() {

        int currentSecond = DateTime.Now.Second;

        // Waits for the wall-clock second to change, so the later one-second updates line up with
        // second boundaries.
        while (currentSecond == DateTime.Now.Second) {

            yield return null;
        }

        while (availableVideoCount < 2) {

            DateTime smallerDateTime = SmallerTimeSpanWithCurrentTime(time1, time2);
            TimeSpan ticksTimeSpan = WaitingTimeSpan(smallerDateTime);

            while (ticksTimeSpan.Ticks >= 0) {

                ticksTimeSpan = WaitingTimeSpan(smallerDateTime);

                if (availableVideoCount == 0) {

                    // Countdown text is only written when no video is left, e.g. 90 minutes left
                    // has TotalHours 1.5 and shows "Wait 2 hours".
                    if (ticksTimeSpan.TotalDays > 1) {

                        text.text = "Wait " + Mathf.CeilToInt((float)ticksTimeSpan.TotalDays) + (ticksTimeSpan.TotalDays > 1 ? " days" : " day");
                    } else if (ticksTimeSpan.TotalHours > 1) {

                        text.text = "Wait " + Mathf.CeilToInt((float)ticksTimeSpan.TotalHours) + (ticksTimeSpan.TotalHours > 1 ? " hours" : " hour");
                    } else if (ticksTimeSpan.TotalMinutes >= 1) {

                        text.text = "Wait " + Mathf.CeilToInt((float)ticksTimeSpan.TotalMinutes) + (ticksTimeSpan.TotalMinutes > 1 ? " minutes" : " minute");
                    } else {

                        text.text = "Wait " + ticksTimeSpan.Seconds + (ticksTimeSpan.TotalSeconds > 1 ? " seconds" : " second");
                    }
                }

                yield return new WaitForSeconds(1);
            }

            RefreshAvailableVideo();
            yield return null;
        }

        coroutine = null;
    }
}
