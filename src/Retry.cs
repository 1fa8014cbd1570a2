/*
 * Fills the retry screen each time it is enabled: saves a new best spin count, adds spins times
 * the saved Xp to the saved coin total, and writes these values to the texts. A quarter second
 * later it runs the level-complete action on gameConfigs.mee, if that is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Retry : MonoBehaviour {

	public Text spins,bestSpins,coins,xp,totalCoins;
	private void OnEnable(){
		GameObject.Find("Sounds").GetComponent<Sounds>().SetRetryAudio();

		Invoke("ShowAd",0.25f);

		print("Enable");
		if(SwipeScript.count>PlayerPrefs.GetInt("BestSpins")){
			PlayerPrefs.SetInt("BestSpins",SwipeScript.count);
		}
		PlayerPrefs.SetInt ("totalCoins",PlayerPrefs.GetInt("totalCoins")+SwipeScript.count*PlayerPrefs.GetInt("Xp"));
		if (PlayerPrefs.GetInt ("totalCoins") > 1000) {
			// Totals above 1000 show thousands plus two truncated decimals, e.g. 12345 gives 12
			// and 345/10 = 34, so "12.34K"; exactly 1000 still shows "1000".
			totalCoins.text = PlayerPrefs.GetInt ("totalCoins")/1000+ "." + (PlayerPrefs.GetInt ("totalCoins") % 1000/10).ToString ("D2") + "K";
		} else {
			totalCoins.text = PlayerPrefs.GetInt ("totalCoins").ToString ();
		}
		spins.text=SwipeScript.count.ToString();
		coins.text=SwipeScript.count+"      "+PlayerPrefs.GetInt("Xp").ToString();
		bestSpins.text=PlayerPrefs.GetInt("BestSpins").ToString();
		xp.text=SwipeScript.count+" X ";
	}
	void ShowAd(){
		if(gameConfigs.mee){
			gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page,1);
		}
	}
}
