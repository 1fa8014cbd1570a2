/*
 * Each frame, compares coins and swipes saved in PlayerPrefs with squared cost formulas and turns
 * pairs of Marks badges on or off. It also sets the sound icon to match the listener volume. When
 * swipes pass the threshold, they reset to 0 and the unlocked count rises. Settexure saves the
 * chosen spinner number if it is unlocked. ButtonClick branches on a name string to purchase,
 * share, open store links, quit, hide the quit panel or toggle sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanVasEvent : MonoBehaviour {

    public SpriteRenderer myFidject;
    public static int unLockedFidjets;

    public Sprite sOn;
    public Sprite sOff;
    public Image sound;
    public GameObject[] Marks;


	// Use this for initialization
	void Start () 
    {
        // A missing key reads as 0, so this stores 0 whenever the saved count is zero or negative.
        if (PlayerPrefs.GetInt("unLockedFidjets") <= 0)
        {
            PlayerPrefs.SetInt("unLockedFidjets", 0);
        }
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Grease upgrade costs greaseValue squared times 75, so level 3 needs 675 coins. Badges
        // are only turned on up to level 9, and turned off above it.
        if (PlayerPrefs.GetInt("totalCoins") >= (Mathf.Pow(PlayerPrefs.GetInt("greaseValue"), 2) * 75))
        {
            if (PlayerPrefs.GetInt("greaseValue") <= 9)
            {
                Marks[4].SetActive(true);
                Marks[5].SetActive(true);
            }
            else
            {
                Marks[4].SetActive(false);
                Marks[5].SetActive(false);
            }
        }
        else
        {
            Marks[4].SetActive(false);
            Marks[5].SetActive(false);
        }

        // A speed upgrade costs speedValue squared times 50, so level 4 needs 800 coins; badges 2
        // and 3 follow the same level-9 cap as grease.
        if (PlayerPrefs.GetInt("totalCoins") >= (Mathf.Pow(PlayerPrefs.GetInt("speedValue"), 2) * 50))
        {
            if (PlayerPrefs.GetInt("speedValue") <= 9)
            {

                Marks[2].SetActive(true);
                Marks[3].SetActive(true);
            }
            else
            {
                Marks[2].SetActive(false);
                Marks[3].SetActive(false);
            }
        }
        else
        {

            Marks[2].SetActive(false);
            Marks[3].SetActive(false);
        }

        // With n unlocked, this needs more than (n*n + 1) * 100 swipes: for n = 2 that is over
        // 500, after which swipes restart at 0 and n becomes 3. Badges 0 and 1 light only while n
        // stays at 9 or below.
        if (PlayerPrefs.GetInt("totalSwipes") > (((PlayerPrefs.GetInt("unLockedFidjets") * PlayerPrefs.GetInt("unLockedFidjets")) + 1) * 100))
        {
            PlayerPrefs.SetInt("totalSwipes", 0);
            PlayerPrefs.SetInt("unLockedFidjets", PlayerPrefs.GetInt("unLockedFidjets") + 1);
            if(PlayerPrefs.GetInt("unLockedFidjets")<=9)
            {
                Marks[0].SetActive(true);
                Marks[1].SetActive(true);
            }
        }

        // Only a volume of exactly 1 shows the on sprite; any other value shows the off sprite.
        if (AudioListener.volume == 1)
            sound.sprite = sOn;
        else
            sound.sprite = sOff;



        }

    public void Settexure(int myFidjectNumber)
    {
        // A number above the unlocked count does nothing, not even the click sound.
        if (myFidjectNumber <= PlayerPrefs.GetInt("unLockedFidjets"))
        {
            GameObject.Find("Sounds").GetComponent<Sounds>().SetButtonAudio();
            PlayerPrefs.SetInt("mySpinnerNumber", myFidjectNumber);
            PlayerPrefs.SetInt("present", myFidjectNumber);
            // Picking the newest unlocked spinner clears the unlock badges.
            if (myFidjectNumber == PlayerPrefs.GetInt("unLockedFidjets"))
            {
                Marks[0].SetActive(false);
                Marks[1].SetActive(false);
            }
        }
    }

    public void ButtonClick(string myName)
    {
        //Sound
        GameObject.Find("Sounds").GetComponent<Sounds>().SetButtonAudio();

        if (myName == "Noads")
        {
            print("Noads");
            // Skips the purchase once the saved no-ads flag is the string "true".
            if (PlayerPrefs.GetString(gameConfigs.NoAdsDone) != "true")
            {
                GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[0]);
            }
        }

        if (myName == "Share")
        {
            FBMainMenu.Instance.ShareNew();

        }


        if (myName == "Rate")
        {
            print("Rate");
            Application.OpenURL("market://details?id=com.example.fidgetspinner");
            
        }

        if (myName == "Mg")
        {
            Application.OpenURL("market://search?q=pub:Example Studio");

        }

        if (myName == "Quit")
        {
            Application.Quit();
        }
        if (myName == "hideQuite")
        {
            GameObject.Find("QuitPanel").transform.localScale = Vector3.zero;
        }

        if (myName == "Sound")
        {
            print("Sound");
            // Any volume other than 1 becomes 1, so this switches between full sound and silence.
            if (AudioListener.volume == 1)
            {
                AudioListener.volume = 0;
            }
            else
            {
                AudioListener.volume = 1;
            }
        }
    }
}
