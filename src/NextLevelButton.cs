/*
 * Handles leaving a finished level. It decides whether to show a video ad, then fades out and
 * loads the "scroll map" scene. Before loading, it sets MapManager's static flags so the map opens
 * the panel for the next level, unless GameManager marks this level as the last of its part. Ads
 * are skipped for owners of no_ads or the starter pack, unless showAdsNoAds is 1. They are also
 * skipped within 10 minutes of disableAdsTime and on levels-played counts that aren't a multiple
 * of 4.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using System;
using Soomla.Store;

public class NextLevelButton : MonoBehaviour {
	private GameObject blackScreen;
	public DisableAdsOptions disableAdsOptions;
	public GameObject demoWarning;
	public void NextLevel(){
		// Restores normal time. Invoke runs on scaled time, so at timeScale 0 the delayed scene
		// load would never fire.
		Time.timeScale = 1;
		try {
			if (!PlayerPrefs.HasKey ("disableAdsTime")) {
				PlayerPrefs.SetString ("disableAdsTime", "0");
			}
			// disableAdsTime holds DateTime binary ticks as a string. The default "0" decodes to
			// year 1, so the 10-minute check always passes.
			long disableAdsTime = Convert.ToInt64 (PlayerPrefs.GetString ("disableAdsTime"));
			print ("Minus:" + DateTime.Now.Subtract(DateTime.FromBinary(disableAdsTime)).TotalMinutes);
			if ((StoreInventory.GetItemBalance ("soomla_no_ads") == 0 && PlayerPrefs.GetInt ("boughtStarterPack") == 0) || PlayerPrefs.GetInt ("showAdsNoAds") == 1) {
				TimeSpan tempSpan = DateTime.Now.Subtract (DateTime.FromBinary (disableAdsTime));
				if (tempSpan.TotalMinutes > 10) {
					int levelsPlayed = PlayerPrefs.GetInt ("levelsPlayed");
					// Ads play when levelsPlayed is 0, 4, 8 and so on.
					bool doShowAds = levelsPlayed % 4 == 0;
					if (doShowAds) {
						print ("trying to show ads");
						if (VersionCheck.bazaarRelease) {
							DeveloperInterface.getInstance ().checkCtaAvailability (
								0,
								DeveloperInterface.VideoPlay_TYPE_NON_SKIPPABLE,
								delegate(bool isConnected,bool isAvailable) {
									print ("connected: " + isConnected);
									print ("isAvailable: " + isAvailable);
									if (isConnected == true && isAvailable == true) {
										DeveloperInterface.getInstance ().showNewVideo (
											0,
											DeveloperInterface.VideoPlay_TYPE_NON_SKIPPABLE,
											delegate(bool connected, bool available, int award) {
												print ("ads complete");
												gotoLevelSelection ();
											}
										);
									} else {
										print ("ads failed.");
										// When no video is available, the count steps back by one
										// and play continues without an ad.
										PlayerPrefs.SetInt("levelsPlayed", levelsPlayed-1);
										gotoLevelSelection ();
									}
								}
							);
						} else {
							if (Advertisement.IsReady ("defaultZone")) {
								print ("ads show");
								int disableOptionFlag = PlayerPrefs.GetInt ("disableOptionsFlag");
								// The flag alternates between two outcomes: one call shows the ad,
								// and the next opens the disable-ads panel and resets the flag. In
								// the panel branch this method does not navigate; the panel is
								// handed NEXT_LEVEL as its next state.
								if (disableOptionFlag < 1) {
									PlayerPrefs.SetInt ("disableOptionsFlag", disableOptionFlag + 1);
									var options = new ShowOptions{ resultCallback = HandleShowResult };
									Advertisement.Show ("defaultZone", options);
								} else {
									disableAdsOptions.nextState = DisableAdsOptions.NEXT_LEVEL;
									disableAdsOptions.gameObject.SetActive (true);
									PlayerPrefs.SetInt ("disableOptionsFlag", 0);
								}
							} else {
								print ("ads failed.");
								PlayerPrefs.SetInt ("levelsPlayed", levelsPlayed - 1);
								gotoLevelSelection ();
							}
						}
					} else {
						gotoLevelSelection ();
					}
				} else {
					print ("No ads purchased or ads disabled for 10 mins, showing ads canceled.");
					gotoLevelSelection ();
				}
			} else {
				print ("No ads purchased or ads disabled for 10 mins, showing ads canceled.");
				gotoLevelSelection ();
			}
		} catch (VirtualItemNotFoundException) {
			print ("Soomla not initialized, can't get no_ads item.");
			gotoLevelSelection ();
		}
	}

	private void HandleShowResult (ShowResult result)
	{
		// Every ad result, whether finished, skipped or failed, leads to the map.
		gotoLevelSelection ();
	}

	private void gotoLevelSelection(){
		blackScreen = GameObject.Find ("Black Screen");
		blackScreen.GetComponent<Animator>().SetTrigger("FadeOut");
		// On the last level of a part, both flags are cleared, so the map opens no level panel.
		if (GameObject.Find ("GameManager").GetComponent<GameManager> ().lastPartLevel == false) {
			MapManager.initLevel = true;
			MapManager.initNextLevel = true;
		} else {
			MapManager.initLevel = false;
			MapManager.initNextLevel = false;
		}
		Invoke ("loadLevel", 1);
	}

	private void loadLevel(){
		SceneManager.LoadScene ("scroll map");
	}
}
