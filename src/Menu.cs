using UnityEngine;
using UnityEngine.UI;
public class Menu : MonoBehaviour
{
    public Text totalCoins;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("totalCoins") > 1000)
        {
            // Truncates to two decimals, so 12345 shows as 12.34K. Exactly 1000 stays "1000".
            totalCoins.text = PlayerPrefs.GetInt("totalCoins") / 1000 + "." + ((PlayerPrefs.GetInt("totalCoins") % 1000) / 10).ToString("00") + "K";
        }
        else
        {
            totalCoins.text = PlayerPrefs.GetInt("totalCoins").ToString();
        }

    }
}
