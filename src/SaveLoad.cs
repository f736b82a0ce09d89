/*
 * Keeps the one shared Hearts instance and mirrors it to CloudOnce's CloudVariables. binarySave
 * copies the fields out and saves; binaryLoad requests a cloud load, and onCloudLoadComplete
 * copies hearts back, rebuilds each level's highscore and stars in PlayerPrefs, writes part unlock
 * flags, refreshes the map if it is open and overwrites Soomla item balances with the cloud
 * counts. checkLives turns the time since the last clock move into regenerated hearts and seconds
 * until the next one, and adjustHeart uses it to reschedule the hearts-full notification.
 */
using UnityEngine;
using System;
using Soomla.Store;
using Trollpants.CloudOnce;

public static class SaveLoad
{
	/// <summary>
	/// Seconds needed to regenerate one heart: 420 s, i.e. 7 minutes.
	/// </summary>
	private const int lifeRegenTime = 420;
    /// <summary>
    /// Starts full with the clock at startup time; a successful cloud load overwrites its fields
    /// one by one rather than replacing the object.
    /// </summary>
    public static Hearts hearts = new Hearts(Hearts.maxHearts);

    public static void delete()
    {
        Debug.Log("Delete Data");
        // endInfinity saves on its own, so a cloud save runs before the stored data is deleted.
        hearts.endInfinity();
        Cloud.Storage.DeleteAll();
        Cloud.Storage.ClearUnusedVariables();
    }

	public static void binarySave()
	{
    
        CloudVariables.heartsLeft = hearts.heartsLeft;
        Debug.Log("saving hearts left: " + CloudVariables.heartsLeft);
        // DateTimes travel as the decimal string of ToBinary's Int64, which keeps the DateTime
        // kind; getHeartsVariables reverses it with Convert.ToInt64 and FromBinary.
        CloudVariables.lastAdjustTime = hearts.lastAdjustmentTime.ToBinary().ToString();
        Debug.Log("saving lastAdjustTime: " + CloudVariables.lastAdjustTime);
        CloudVariables.isFull = hearts.isFull;
        Debug.Log("saving isFull: " + CloudVariables.isFull);
        CloudVariables.isInfiniteHearts = hearts.isInfinit;
        Debug.Log("saving isInfinite: " + CloudVariables.isInfiniteHearts);
        CloudVariables.infiniteHeartTime = hearts.infinitHeartTime.ToBinary().ToString();
        Debug.Log("saving infiniteHeartTime: " + CloudVariables.infiniteHeartTime);
        CloudVariables.infiniteHeartDuration = hearts.infinitDuration;
        Debug.Log("saving infiniteHeartDuration: " + CloudVariables.infiniteHeartDuration);

        Debug.Log("cloud status: " + PlayerPrefs.GetInt("iCloudEnabled"));

        // Saved at once on the Unity main thread, where the cloud API must be called.
        Cloud.Storage.Save();
        Debug.Log("xxxxxxxxxx saved...");
        
    }

    /// <summary>
    /// Removes itself so it runs for a single save event.
    /// </summary>
    private static void Cloud_OnCloudSaveComplete(bool obj)
    {
        Debug.Log("eX/ cloud save completed...");
        Cloud.OnCloudSaveComplete -= Cloud_OnCloudSaveComplete;

    }

    public static void binaryLoad()
    {
        if (!PlayerPrefs.HasKey("iCloudEnabled"))
        {
            PlayerPrefs.SetInt("iCloudEnabled", 1);
        }

        // The handler is attached before Load starts and removes itself on completion, so each
        // completed load leaves no handler behind.
        Cloud.OnCloudLoadComplete += onCloudLoadComplete;
        Cloud.Storage.Load();
    }

    private static void Cloud_OnNewCloudValues(string[] obj)
    {
        Debug.Log("new values arrived");
        foreach (var item in obj)
        {
            Debug.Log(item);
        }
        Cloud.OnNewCloudValues -= Cloud_OnNewCloudValues;
    }

    private static void getHeartsVariables()
    {
        hearts.heartsLeft = CloudVariables.heartsLeft;
        Debug.Log("hearts left: " + hearts.heartsLeft);
        hearts.lastAdjustmentTime = DateTime.FromBinary(Convert.ToInt64(CloudVariables.lastAdjustTime));
        Debug.Log("last adjust: " + hearts.lastAdjustmentTime.ToString());
        hearts.isFull = CloudVariables.isFull;
        Debug.Log("is full: " + hearts.isFull);
        hearts.isInfinit = CloudVariables.isInfiniteHearts;
        Debug.Log("is infinite: " + hearts.isInfinit);
        hearts.infinitHeartTime = DateTime.FromBinary(Convert.ToInt64(CloudVariables.infiniteHeartTime));
        Debug.Log("infinite time: " + hearts.infinitHeartTime.ToString());
        hearts.infinitDuration = CloudVariables.infiniteHeartDuration;
        Debug.Log("infinite duration: " + hearts.infinitDuration);
        Debug.Log("eX/ heart variables successfuly loaded...");
    }

    private static void onCloudLoadComplete(bool successful)
    {
        Cloud.OnCloudLoadComplete -= onCloudLoadComplete;
        if(successful)
        { 

            // Hearts are restored before the level data, whatever the level loop below finds.
            getHeartsVariables();

            // Set by the first level without a cloud score; after that, further unscored levels
            // lose their keys instead of getting 0. Example: scores for levels 1 to 3, none for 4
            // and 5: level 4 gets 0 score and 0 stars, and level 5's keys are deleted.
            bool cloudFailed = false;

            for (int i = 1; i <= VersionCheck.levelCount; i++)
            {
                Debug.Log(i + " - cloud score: " + CloudServicesIntegration.getLevelHighscore(i));
                if (CloudServicesIntegration.getLevelHighscore(i) > 0)
                {
                    PlayerPrefs.SetInt("Level" + i + "_highscore", CloudServicesIntegration.getLevelHighscore(i));
                    Debug.Log("replacing new highscore value from cloud...");
                    // Stars as showResult awards them on the final score: up to 2000 is 1 star,
                    // under 2875 is 2, else 3.
                    if(CloudServicesIntegration.getLevelHighscore(i) <= 2000)
                    {
                        PlayerPrefs.SetInt("Level" + i + "_stars", 1);
                        
                    }
                    else if (CloudServicesIntegration.getLevelHighscore(i) < 2875)
                    {
                        PlayerPrefs.SetInt("Level" + i + "_stars", 2);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Level" + i + "_stars", 3);
                    }
                    

                }
                else if (cloudFailed)
                {
                    PlayerPrefs.DeleteKey("Level" + i + "_highscore");
                    PlayerPrefs.DeleteKey("Level" + i + "_stars");
                }
                else
                {
                    // Levels 11, 21, 31 and 41 open parts 2 to 5: as the first unscored level,
                    // such a level gets 0 entries only if its part is unlocked in the cloud, else
                    // its keys are deleted.
                    if (i != 11 && i != 21 && i != 31 && i != 41)
                    {
                        PlayerPrefs.SetInt("Level" + i + "_highscore", 0);
                        PlayerPrefs.SetInt("Level" + i + "_stars", 0);

                    }
                    else if (i == 11 && !CloudVariables.Part2Unlocked)
                    {
                        PlayerPrefs.DeleteKey("Level" + i + "_highscore");
                        PlayerPrefs.DeleteKey("Level" + i + "_stars");
                    }
                    else if (i == 21 && !CloudVariables.Part3Unlocked)
                    {
                        PlayerPrefs.DeleteKey("Level" + i + "_highscore");
                        PlayerPrefs.DeleteKey("Level" + i + "_stars");
                    }
                    else if (i == 31 && !CloudVariables.Part4Unlocked)
                    {
                        PlayerPrefs.DeleteKey("Level" + i + "_highscore");
                        PlayerPrefs.DeleteKey("Level" + i + "_stars");
                    }
                    else if (i == 41 && !CloudVariables.Part5Unlocked)
                    {
                        PlayerPrefs.DeleteKey("Level" + i + "_highscore");
                        PlayerPrefs.DeleteKey("Level" + i + "_stars");
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Level" + i + "_highscore", 0);
                        PlayerPrefs.SetInt("Level" + i + "_stars", 0);
                    }
                    cloudFailed = true;
                }

                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "scroll map")
                {
                    // Each level icon is found by its name, so the map must hold an active icon
                    // for every level up to levelCount.
                    GameObject.Find("Level" + i + " Icon").GetComponent<LevelDetails>().getDetails();
                }
            }

            // Unlock flags are stored as 1 or 0 in PlayerPrefs.
            PlayerPrefs.SetInt("part2_unlock", CloudVariables.Part2Unlocked ? 1:0);
            PlayerPrefs.SetInt("part3_unlock", CloudVariables.Part3Unlocked ? 1 : 0);
            PlayerPrefs.SetInt("part4_unlock", CloudVariables.Part4Unlocked ? 1 : 0);
            PlayerPrefs.SetInt("part5_unlock", CloudVariables.Part5Unlocked ? 1 : 0);

            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "scroll map")
            {
                // Runs after the scores and unlock flags above have been written.
                GameObject.Find("MapManager").GetComponent<MapManager>().initMap();
                InitStore.updateItems();
            }

            // Take then Give sets each balance to the cloud value rather than adding to it: 30
            // local gems and 12 in the cloud become 0, then 12.
            StoreInventory.TakeItem("currency_gem", StoreInventory.GetItemBalance("currency_gem"));
            StoreInventory.GiveItem("currency_gem", CloudVariables.gems);
            StoreInventory.TakeItem("currency_coin", StoreInventory.GetItemBalance("currency_coin"));
            StoreInventory.GiveItem("currency_coin", CloudVariables.coins);

            StoreInventory.TakeItem("soomla_freeze", StoreInventory.GetItemBalance("soomla_freeze"));
            StoreInventory.GiveItem("soomla_freeze", CloudVariables.freezeCount);
            StoreInventory.TakeItem("soomla_drag_rings", StoreInventory.GetItemBalance("soomla_drag_rings"));
            StoreInventory.GiveItem("soomla_drag_rings", CloudVariables.dragCount);
            StoreInventory.TakeItem("soomla_stop_black_rings", StoreInventory.GetItemBalance("soomla_stop_black_rings"));
            StoreInventory.GiveItem("soomla_stop_black_rings", CloudVariables.stopBlackCount);
            StoreInventory.TakeItem("soomla_speed_up_ring_recovery", StoreInventory.GetItemBalance("soomla_speed_up_ring_recovery"));
            StoreInventory.GiveItem("soomla_speed_up_ring_recovery", CloudVariables.recoveryCount);

            
            StoreInventory.TakeItem("soomla_stop_pumps", StoreInventory.GetItemBalance("soomla_stop_pumps"));
            StoreInventory.GiveItem("soomla_stop_pumps", CloudVariables.stopPumpsCount);
        }
        else
        {
            // Even on failure the loading panel below is still hidden.
            Debug.Log("clouad loading failed!");
        }

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Main")
        {
            GameObject.Find("MainMenuManager").GetComponent<MainMenu>().loadingPanel.SetActive(false);
            Debug.Log("hide in main menu");
        } else if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "scroll map")
        {
            GameObject.Find("MapManager").GetComponent<MapManager>().loadingFromCloudPanel.SetActive(false);
            Debug.Log("hide in scroll map");
        }

        Debug.Log("xxxxxxxxx loading completed");
    }

	public static void adjustHeart (int adj)
	{	
        // Calling checkLives first credits hearts regenerated since the last clock move, so adj is
        // applied to an up-to-date count.
        checkLives();
		hearts.adjustHearts (adj, 0);
        // should cancel any previous notification

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            NotificationManager.CancelScheduledNotification(NotificationManager.HEALTH_FULL_NOTIFICATION_TEXT);
        }

        // then schedule new notification

        double regenTime = checkLives() + (lifeRegenTime * ((Hearts.maxHearts - hearts.heartsLeft) - 1)); 
        if (hearts.heartsLeft < Hearts.maxHearts)
        {
            // The delay is the seconds to the next heart plus 420 per further missing heart: with
            // 2 hearts left and 100 s to go, 100 + 420 × (5 − 2 − 1) = 940 s.
            NotificationManager.ScheduleNotification(NotificationManager.HEALTH_FULL_NOTIFICATION_TEXT, System.DateTime.Now.AddSeconds(regenTime));
            Debug.Log("Notification scheduled: " + regenTime + " seconds to fire. current life time remained: " + checkLives() + " and " + ((Hearts.maxHearts - hearts.heartsLeft) - 1) + " full lifes.");
        }
        else
        {
            Debug.Log("Heart already full, no notification scheduled.");
        }


    }

    /// <summary>
    /// Returns the time left in the infinite period, infinitDuration hours minus the time since
    /// infinitHeartTime; it goes negative once the period is over, e.g. 2 hours started 3 hours ago
    /// gives minus 1 hour. Nothing here ends the period.
    /// </summary>
    public static TimeSpan checkInfinit()
    {
        DateTime currTime = DateTime.Now;

        long elapsedTicks = currTime.Ticks - hearts.infinitHeartTime.Ticks;
        TimeSpan elapsedSpan = new TimeSpan(elapsedTicks);
        TimeSpan duration = new TimeSpan(0, hearts.infinitDuration, 0, 0);
        return duration.Subtract(elapsedSpan);

    }

    public static void addLife()
    {
        // Delegates straight to Hearts.addLife; unlike adjustHeart, no notification is
        // rescheduled.
        hearts.addLife();
    }

	/// <summary>
	/// Returns the seconds until the next heart and, when at least 420 s have passed and hearts are
	/// not full, adds the whole intervals first. Example: 1000 s elapsed gives 1000 % 420 = 160, so
	/// currentTime is 161 and 259 is returned, while 2 hearts are added and the clock moves 840 s
	/// forward.
	/// </summary>
	public static int checkLives()
	{
        TimeSpan elapsedSpan = new TimeSpan(System.DateTime.Now.Ticks - hearts.lastAdjustmentTime.Ticks);
        Debug.Log("Elapsed Seconds: " + elapsedSpan.TotalSeconds);

        int currentTime = 0;
 
        // A clock ahead of now gives negative elapsed time; the result is then 419 minus the
        // seconds ahead, e.g. 100 s ahead returns 319.
        if(elapsedSpan.TotalSeconds < 0)
        {
            currentTime = (((int)Math.Abs(elapsedSpan.TotalSeconds)) + 1);
        }
        else
        {
            currentTime = (((int) elapsedSpan.TotalSeconds % lifeRegenTime) + 1);
        }
        if (elapsedSpan.TotalSeconds >= lifeRegenTime)
        {
            // While full, no hearts are added and the clock is not moved, so the returned value
            // keeps cycling through 0 to 419.
            if (!hearts.isFull)
            {
                // Truncates, so 1000 s gives 2 hearts, not 2.38.
                int lifesToAdd = (int)((float)elapsedSpan.TotalSeconds / (float)lifeRegenTime);
                Debug.Log("Life regenerates in: " + (lifeRegenTime - currentTime));
                Debug.Log("lives to add: " + lifesToAdd);
                
                hearts.adjustHearts(lifesToAdd, (lifeRegenTime * lifesToAdd));
                

            }
            else
            {
                Debug.Log("Heart is full.");
            }
        }

        return (lifeRegenTime - currentTime);
    }


}
