/*
 * Holds the player's heart count, the time the regeneration clock last moved and the
 * infinite-hearts window. adjustHearts changes the count and moves that clock, which
 * SaveLoad.checkLives reads to add regenerated hearts; adjustHearts, addLife, startInfinity and
 * endInfinity each end with SaveLoad.binarySave.
 */
using System;
using UnityEngine;

[Serializable]
public class Hearts
{
    public const int maxHearts = 5;

    public bool isFull = true;
    public int heartsLeft;
    public DateTime lastAdjustmentTime;
    public DateTime lastAdjustmentUniversalTime;
    public DateTime infinitHeartTime;
    public bool isInfinit;
    /// <summary>
    /// Length of the infinite period in hours, as SaveLoad.checkInfinit builds a TimeSpan of this
    /// many hours.
    /// </summary>
    public int infinitDuration;


    public Hearts(int lives)
    {
        heartsLeft = lives;
        // With zero seconds this starts the regeneration clock at the current local time.
        setTime(0);
        
    }

    //Gain/Loss or Hearts
    public void adjustHearts(int adj, double secondsPassed)
    {
        // Any change that leaves 5 or more sets full; the regen time is not changed. A gain stops
        // at 5 but keeps hearts above it, and a loss takes only its own hearts.
        if (heartsLeft + adj >= maxHearts)
        {
            // Example: 3 hearts plus 4 gives Min(3, 7) = 3, raised to 5; 7 hearts minus 1 gives
            // Min(7, 6) = 6, which Max keeps as 6.
            heartsLeft = Math.Max(maxHearts, Math.Min(heartsLeft, heartsLeft + adj));
            Debug.Log("hearts full..."+ heartsLeft);
            isFull = true;
        }
        else
        {
            heartsLeft += adj;
            Debug.Log("Lives: " + heartsLeft);

            // Only a loss that drops the count from full to 4 restarts the clock; further losses
            // leave the running countdown alone.
            if(adj < 0 && heartsLeft == maxHearts - 1)
            {
                lastAdjustmentTime = DateTime.Now;
                Debug.Log("time set.");
            }

            if(adj > 0)
            {
                // Advancing by the seconds already credited keeps the leftover part of the current
                // interval; checkLives passes 420 per heart it adds.
                lastAdjustmentTime = lastAdjustmentTime.AddSeconds(secondsPassed);
                Debug.Log("last time: " + lastAdjustmentTime);
            }
            
            isFull = false;
        }

        SaveLoad.binarySave();
    }

    public void addLife()
    {
        heartsLeft++;
        SaveLoad.binarySave();
       
    }

    private void setTime(int secondsPassed)
    {
        Debug.Log(secondsPassed);
        lastAdjustmentTime = DateTime.Now.AddSeconds(-(secondsPassed));
    }

    public void startInfinity(int hours)
    {

        if(isInfinit)
        {
            Debug.Log("already has infinite hearts, adding " + hours + " hours");
            infinitDuration += hours;
        }
        else
        {
            Debug.Log("infinite hearts started for " + hours + " hours  - " + DateTime.Now.ToString());
            isInfinit = true;
            infinitDuration = hours;
            infinitHeartTime = DateTime.Now;
        }
        SaveLoad.binarySave();

    }

    public void endInfinity()
    {
        isInfinit = false;
        infinitDuration = 0;
        SaveLoad.binarySave();

    }

    public void updateOfflineAdjustmentTime(DateTime updateTime)
    {
        // Adding the tick difference lands exactly on updateTime's ticks while keeping
        // lastAdjustmentTime's DateTime kind.
        lastAdjustmentTime = lastAdjustmentTime.AddTicks(updateTime.Ticks - lastAdjustmentTime.Ticks);
    }

}
