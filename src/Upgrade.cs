/*
 * Runs one row of the upgrade shop, for grease or for speed as the two flags choose. Each frame it
 * reads the saved level and coin total from PlayerPrefs, shows the price, the before-and-after
 * stat and the level, and shows the buy button only when the price is affordable and the level is
 * 9 or lower. UpgradeGrease and UpgradeSpeed pay the price and raise the saved level, which
 * SwipeScript reads as drag and torque.
 */
using UnityEngine;
using UnityEngine.UI;

public class Upgrade : MonoBehaviour {
    public Text title;
    public Text title1;
    public Text upgrade;
    public Text fromto;
    /// <summary>
    /// Choose which upgrade this row shows; if both are set, the speed texts overwrite the grease
    /// texts every frame.
    /// </summary>
    public bool grease;
    public bool speed;
    public static int greaseValue;
    public static int speedValue;
    int fromgreaseValue;
    int fromspeedValue;
    public Button upgradeButton;
    public GameObject[] Marks;
    // Use this for initialization
    void Start () {

        // Same seeding as in SwipeScript.Start: 0 means the key has never been saved.
        if (PlayerPrefs.GetInt("greaseValue")==0)
        {
            PlayerPrefs.SetInt("greaseValue", 1);
            PlayerPrefs.SetInt("fromgreaseValue", 5);
        }
        if (PlayerPrefs.GetInt("speedValue")==0)
        {
            PlayerPrefs.SetInt("speedValue",1);
            PlayerPrefs.SetInt("fromspeedValue", 1);
        }

    }
	
	// Update is called once per frame
	void Update () {
        if (grease)
        {
            // Grease cost is level² × 75: 75 at level 1, 675 at level 3. The button is hidden when
            // coins fall short or above level 9, and shown when affordable at level 9 or below.
            if (PlayerPrefs.GetInt("totalCoins") >= Mathf.Pow(PlayerPrefs.GetInt("greaseValue"), 2)*75)
            {
                if (PlayerPrefs.GetInt("greaseValue") <= 9)
                {
                    upgradeButton.gameObject.SetActive(true);
                }
                else
                {
                    upgradeButton.gameObject.SetActive(false);
                }
            }
            else
            {
                upgradeButton.gameObject.SetActive(false);
            }
            upgrade.text = (Mathf.Pow(PlayerPrefs.GetInt("greaseValue"), 2)*75).ToString();
            // Mathf.Pow returns a float, so the shortened price keeps its decimals: level 4 costs
            // 16 × 75 = 1200, shown as "1.2k".
            if ((Mathf.Pow(PlayerPrefs.GetInt("greaseValue"), 2)*75)>1000)
            {
                upgrade.text = Mathf.Pow(PlayerPrefs.GetInt("greaseValue"), 2) * 75 / 1000 + "k";
            }
            // The grease stat rises by 5 per level: 5 -> 10 at level 1.
            fromto.text = PlayerPrefs.GetInt("fromgreaseValue") + " -> " + (PlayerPrefs.GetInt("fromgreaseValue") + 5);
            title.text = "GREASE LEVEL("+PlayerPrefs.GetInt("greaseValue").ToString();
            // title1 pads the space before its closing bracket to fit a one- or two-digit level.
            if (PlayerPrefs.GetInt("greaseValue").ToString().Length == 1)
            {
                title1.text = "GREASE LEVEL(   " +")";
            }
            if (PlayerPrefs.GetInt("greaseValue").ToString().Length == 2)
            {
                title1.text = "GREASE LEVEL(      " + ")";
            }
        }
        if (speed)
        {
            // Speed costs level² × 50: 50 at level 1 and 1250 ("1.25k") at level 5, with the same
            // coin check and level-9 limit as grease.
            if (PlayerPrefs.GetInt("totalCoins") >= Mathf.Pow(PlayerPrefs.GetInt("speedValue"), 2)*50)
            {
                if (PlayerPrefs.GetInt("speedValue") <= 9)
                {
                    upgradeButton.gameObject.SetActive(true);
                }
                else
                {
                    upgradeButton.gameObject.SetActive(false);
                }
            }
            else
            {
                upgradeButton.gameObject.SetActive(false);
            }
            upgrade.text = (Mathf.Pow(PlayerPrefs.GetInt("speedValue"), 2)*50).ToString();
            if ((Mathf.Pow(PlayerPrefs.GetInt("speedValue"), 2)*50)>1000)
            {
                upgrade.text = Mathf.Pow(PlayerPrefs.GetInt("speedValue"), 2) * 50 / 1000 + "k";
            }
            // The speed stat rises by the current level: 1 -> 2 at level 1, then 2 -> 4, then 4 ->
            // 7.
            fromto.text = PlayerPrefs.GetInt("fromspeedValue") + " -> " + (PlayerPrefs.GetInt("fromspeedValue") + PlayerPrefs.GetInt("speedValue"));
            title.text = "SPEED SPINNER(" + PlayerPrefs.GetInt("speedValue");
            if (PlayerPrefs.GetInt("speedValue").ToString().Length == 1)
            {
                title1.text = "SPEED SPINNER(   " + ")";
            }
            if (PlayerPrefs.GetInt("speedValue").ToString().Length == 2)
            {
                title1.text = "SPEED SPINNER(      " + ")";
            }
        }
    }

 
    public void UpgradeGrease()
    {
        // The price is taken at the current level before that level is raised. The balance is not
        // checked here, so it relies on Update showing the button only when the price is
        // affordable.
        PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - (int)(Mathf.Pow(PlayerPrefs.GetInt("greaseValue"), 2)*75));
        GameObject.Find("Sounds").GetComponent<Sounds>().SetButtonAudio();
        PlayerPrefs.SetInt("fromgreaseValue", PlayerPrefs.GetInt("fromgreaseValue") + 5);
        PlayerPrefs.SetInt("greaseValue", PlayerPrefs.GetInt("greaseValue") + 1);
    }
    public void UpgradeSpeed()
    {
        PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - (int)(Mathf.Pow(PlayerPrefs.GetInt("speedValue"), 2)*50));
        GameObject.Find("Sounds").GetComponent<Sounds>().SetButtonAudio();
        // Adds the old speed level before raising it, so the saved stat matches the "to" value the
        // row showed.
        PlayerPrefs.SetInt("fromspeedValue", PlayerPrefs.GetInt("fromspeedValue") + PlayerPrefs.GetInt("speedValue"));
        PlayerPrefs.SetInt("speedValue", PlayerPrefs.GetInt("speedValue") + 1);
    }

}
