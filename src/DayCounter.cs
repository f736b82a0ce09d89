/*
 * Runs a five-day daily login reward cycle kept in PlayerPrefs. Start compares today's day of year
 * with the stored one: a first run starts the counter at 0, a consecutive day advances it and pays
 * that day's reward through GetReward, and a gap of more than a day or a backward jump resets it
 * to 0. A second launch on the same day changes nothing. GetReward grants currency through the
 * store inventory, fills the reward panel texts and reschedules the reminder notification.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using System;


public class DayCounter : MonoBehaviour {


	/// <summary>
	/// When set in the inspector, clears the stored day and counter at startup so the next branch
	/// treats the run as a first launch.
	/// </summary>
	public bool reset = false;
	public Text rewardText;
	public Text tomorrowRewardText;
	public GameObject rewardPanel;

	public GameObject coinsImage;
	public GameObject gemsImage;

	/// <summary>
	/// Indexed by day minus one: day 1 pays 50 coins, day 3 pays 250 coins, day 5 pays 4 gems. Both
	/// arrays must stay the same length.
	/// </summary>
	private string [] rewardIDs =  { "currency_coin", "currency_coin", "currency_coin", "currency_gem","currency_gem"};
	private int [] rewardAmounts = {50, 100, 250, 2, 4};

	// Use this for initialization
	void Start () {

		if (reset) {
			PlayerPrefs.DeleteKey ("DayOfYear");
			PlayerPrefs.DeleteKey ("DayCounter");
		}

		if (!PlayerPrefs.HasKey ("DayOfYear")) {
			PlayerPrefs.SetInt ("DayOfYear", DateTime.Now.DayOfYear);
			PlayerPrefs.SetInt ("DayCounter", 0);
			PlayerPrefs.SetInt("videosLeft", 2);
			
			GetReward (0);

		} else {
			print ("Today: " + DateTime.Now.DayOfYear);
		
			int daysPlayed = PlayerPrefs.GetInt ("DayCounter");

			// Consecutive day means the stored day is yesterday's, across the wrap from day 365 or
			// 366 to day 1.
			if(DateTime.Now.AddDays (-1).DayOfYear == PlayerPrefs.GetInt ("DayOfYear")){
				PlayerPrefs.SetInt ("DayOfYear", DateTime.Now.DayOfYear);
				PlayerPrefs.SetInt ("DayCounter", ++daysPlayed);
				
				print ("Played Days: " + PlayerPrefs.GetInt("DayCounter").ToString ());

				// The counter was just incremented, so values 1 to 5 pay a reward; a counter above
				// 5 matches no case and pays nothing.
				switch (PlayerPrefs.GetInt("DayCounter"))
				{

				case 0:
					GetReward(0);
					break;
				case 1:
					GetReward(1);
					break;
				case 2:
					GetReward(2);
					break;
				case 3:
					GetReward(3);
					break;
				case 4:
					GetReward(4);
					break;
				case 5:
					GetReward(5);
					break;
					
				}
				
			} else if (DateTime.Now.DayOfYear - PlayerPrefs.GetInt ("DayOfYear") > 1
			           || DateTime.Now.DayOfYear - PlayerPrefs.GetInt ("DayOfYear") < 0) {
				PlayerPrefs.SetInt ("DayOfYear", DateTime.Now.DayOfYear);
				PlayerPrefs.SetInt ("DayCounter", 0);
				GetReward(0);
				
				
				print ("reset days");		
			
			}

		}

	}
	/// <summary>
	/// Day 0 only reschedules the reminder 24 hours ahead without showing the panel; days 1 to 5
	/// grant the reward and show it.
	/// </summary>
	public void GetReward(int day){

		print ("Get Reward: " + day);

		if (day > 0) {
			StoreInventory.GiveItem (rewardIDs [day - 1], rewardAmounts [day - 1]);
			if (rewardIDs [day - 1] == "currency_coin") {

				gemsImage.SetActive (false);
				coinsImage.SetActive (true);

				rewardText.text = string.Format(LanguageManager.languageClass.getString("youGotNCoins"), rewardAmounts[ day - 1]);

				// Reads the next day's entry; this coin branch only runs for days 1 to 3, so index
				// day stays within the five entries.
				if (rewardIDs [day] == "currency_coin") {
					tomorrowRewardText.text = string.Format(LanguageManager.languageClass.getString("playTomorrowGetCoins"), rewardAmounts[ day]);
				} else {
					tomorrowRewardText.text = string.Format(LanguageManager.languageClass.getString("playTomorrowGetGems"), rewardAmounts[ day]);
				}
				
			} else {

				gemsImage.SetActive (true);
				coinsImage.SetActive (false);

				rewardText.text = string.Format( LanguageManager.languageClass.getString("youGotNGems"), rewardAmounts[ day - 1]);
			
				// After day 5 the next-day index would pass the array end, so day 5 ends the cycle
				// instead.
				if (day < 5) {
					if (rewardIDs [day] == "currency_coin") {
						tomorrowRewardText.text = string.Format(LanguageManager.languageClass.getString("playTomorrowGetCoins"), rewardAmounts[ day]);
					} else {
						tomorrowRewardText.text = string.Format(LanguageManager.languageClass.getString("playTomorrowGetGems"), rewardAmounts[ day]);
					}

					NotificationManager.CancelScheduledNotification(NotificationManager.DAILY_REWARD_NOTIFICATION_TEXT);
					NotificationManager.ScheduleNotification(NotificationManager.DAILY_REWARD_NOTIFICATION_TEXT, DateTime.Now.AddHours(24));

				} else {
					tomorrowRewardText.text = LanguageManager.languageClass.getString("dailyChallengeCompleted");
					
					// Storing today with counter 0 makes tomorrow count as consecutive, so the
					// counter reaches 1 and the cycle restarts with 50 coins; the reminder waits
					// 48 hours.
					PlayerPrefs.SetInt ("DayOfYear", DateTime.Now.DayOfYear);
					PlayerPrefs.SetInt ("DayCounter", 0);

					NotificationManager.CancelScheduledNotification(NotificationManager.DAILY_REWARD_NOTIFICATION_TEXT);
					NotificationManager.ScheduleNotification(NotificationManager.DAILY_REWARD_NOTIFICATION_TEXT, DateTime.Now.AddHours(48));

				}
			}

			
			// Each paid day refills videosLeft to 2.
			PlayerPrefs.SetInt("videosLeft", 2);
			rewardPanel.GetComponent<Animator>().SetTrigger("In");

			if(PlayerPrefs.GetInt("SFXEnabled") == 1)
			{
				rewardPanel.GetComponent<AudioSource>().Play();
			}

		}else {

			NotificationManager.CancelScheduledNotification(NotificationManager.DAILY_REWARD_NOTIFICATION_TEXT);
			NotificationManager.ScheduleNotification(NotificationManager.DAILY_REWARD_NOTIFICATION_TEXT, DateTime.Now.AddHours(24));
		}
	}
	/// <summary>
	/// Plays the panel's Out trigger to dismiss what GetReward showed with In.
	/// </summary>
	public void MassageOut(){

		rewardPanel.GetComponent<Animator>().SetTrigger("Out");
	}

}
