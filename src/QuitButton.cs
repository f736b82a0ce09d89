/*
 * Returns the player to the map scene through a fade, and on the way may schedule a heart
 * notification and show an ad. Lesson scenes exit directly; elsewhere an ad is considered only
 * when no no-ads item or starter pack is owned (or showAdsNoAds forces it), more than 10 minutes
 * have passed since disableAdsTime and levelsPlayed is a multiple of 4. Most branches end in
 * gotoLevelSelection, directly or through the ad callback; one instead opens the disable-ads panel
 * with nextState QUIT.
 */
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;
using System;

public class QuitButton : MonoBehaviour {

    private GameObject blackScreen;

    /// <summary>
    /// Panel shown in place of every second ad on the path outside the pause menu.
    /// </summary>
    public DisableAdsOptions disableAdsOptions;


    public void QuitToMainMenu(bool inPauseMenu)
    {
        Time.timeScale = 1;

        if (inPauseMenu)
        {
            // In the pause menu this already starts the fade and exit; the code below can start the
            // exit again (one load stays pending) or an ad on top.
            gotoLevelSelection();
        }

        // Lesson scenes skip the notification and ad logic and go straight to the fade and exit.
        if (SceneManager.GetActiveScene().name == "Lesson1" || SceneManager.GetActiveScene().name == "Lesson2")
        {
            Time.timeScale = 1;
            blackScreen = GameObject.Find("Black Screen");
            blackScreen.SetActive(true);
            blackScreen.GetComponent<Animator>().SetTrigger("FadeOut");
            gotoLevelSelection();
            
            
        }
        else
        {
            if (SaveLoad.hearts.heartsLeft == 0)
            {
                // With no hearts left, the recovery notification is set for checkLives' seconds
                // until the next heart; that call may itself add regenerated hearts first.
                NotificationManager.ScheduleNotification(NotificationManager.HEALTH_RECOVERED_NOTIFICATION_TEXT, DateTime.Now.AddSeconds(SaveLoad.checkLives()));
            }

            try {

            if (!PlayerPrefs.HasKey("disableAdsTime"))
            {
                // A missing value defaults to 0, which DateTime.FromBinary turns into
                // DateTime.MinValue, so the 10-minute check below passes.
                PlayerPrefs.SetString("disableAdsTime", "0");
            }

            Int64 disableAdsTime = Convert.ToInt64(PlayerPrefs.GetString("disableAdsTime"));
            print("Minus:" + DateTime.Now.Subtract(DateTime.FromBinary(disableAdsTime)).TotalMinutes);

            if ((Soomla.Store.StoreInventory.GetItemBalance("soomla_no_ads") == 0 && PlayerPrefs.GetInt("boughtStarterPack") == 0) || PlayerPrefs.GetInt("showAdsNoAds") == 1)
            { 
                
                TimeSpan ts = DateTime.Now.Subtract(DateTime.FromBinary(disableAdsTime));
                if (ts.TotalMinutes > 10.0)
                {

                    int levelsPlayed = PlayerPrefs.GetInt("levelsPlayed");
                    bool adsTime = (levelsPlayed % 4 == 0);

                    if (adsTime)
                    {

                        print("trying to show ads");
                        // bazaarRelease builds never show an ad here and exit at once.
                        if (VersionCheck.bazaarRelease)
                        {
                            gotoLevelSelection();
                        }
                        else if (Advertisement.IsReady("defaultZone"))
                        {
                            print("ads show");
                            if (inPauseMenu)
                            {
                                // In the pause menu the exit is already under way, so the ad is
                                // shown without a result callback; the flag is only raised, capped
                                // at 1.
                                int disableOptionsFlag = PlayerPrefs.GetInt("disableOptionsFlag");
                                if (disableOptionsFlag < 1)
                                {
                                    PlayerPrefs.SetInt("disableOptionsFlag", disableOptionsFlag + 1);
                                }

                                Advertisement.Show("defaultZone");
                            }
                            else
                            {
                                // Outside the pause menu ads and the disable-ads panel alternate:
                                // flag 0 shows an ad and sets 1, flag 1 opens the panel and resets
                                // it to 0.
                                int disableOptionsFlag = PlayerPrefs.GetInt("disableOptionsFlag");
                                if (disableOptionsFlag < 1)
                                {
                                    PlayerPrefs.SetInt("disableOptionsFlag", disableOptionsFlag + 1);
                                    ShowOptions options = new ShowOptions();
                                    options.resultCallback = HandleShowResult;

                                    Advertisement.Show("defaultZone", options);
                                }
                                else
                                {
                                    disableAdsOptions.nextState = DisableAdsOptions.QUIT;
                                    disableAdsOptions.gameObject.SetActive(true);
                                    PlayerPrefs.SetInt("disableOptionsFlag", 0);
                                }
                            }

                        }
                        else
                        {

                            print("ads failed.");
                            // When no ad is ready the count is lowered by one, e.g. 8 becomes 7,
                            // and the exit goes ahead without an ad.
                            PlayerPrefs.SetInt("levelsPlayed", levelsPlayed - 1);
                            gotoLevelSelection();
                        }
                    }
                    else
                    {
                        gotoLevelSelection();
                    }


                }
                else
                {
                    print("No ads purchased or ads disabled for 10 mins, showing ads canceled.");
                    gotoLevelSelection();
                }
            }
            else
            {

                print("No ads purchased or ads disabled for 10 mins, showing ads canceled.");
                gotoLevelSelection();
            }

            }
            catch (Soomla.Store.VirtualItemNotFoundException)
            {
                print("Soomla not initialized, can't get no_ads item.");
                gotoLevelSelection();
            }

        }
    }

    private void HandleShowResult(ShowResult result)
    {
        // The result is ignored: finished, skipped or failed, the ad always leads to the exit.
        gotoLevelSelection();
    }

    public void skipLevel()
    {
        // GameObject.Find only finds active objects, so this expects the pause panel to be open
        // when the button is pressed.
        GameObject.Find("Pause Panel_English").SetActive(false);
        GameObject.Find("GameManager").GetComponent<GameManager>().skipLevel();
    }

    private void gotoLevelSelection()
    {
        blackScreen = GameObject.Find("Black Screen");
        blackScreen.GetComponent<Animator>().SetTrigger("FadeOut");
        // The 0.5 s delay lets the fade-out run before the map loads; it needs timeScale above
        // zero. One load is kept when the pause menu has already started the exit.
        CancelInvoke("quit");
        // Invoke calls by method name, so the string must match quit exactly.
        Invoke("quit", 0.5f);
    }

    private void quit()
    {
        SceneManager.LoadScene("scroll map");
    }
}
