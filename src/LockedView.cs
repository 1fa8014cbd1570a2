/*
 * Recolors this object's Image every frame from the number in its name after the fourth character,
 * compared with the PlayerPrefs keys "unLockedFidjets" and "present". With bg set, the unlocked
 * entry equal to "present" gets highlet in white and every other entry gets normalone in grey;
 * without bg, only the tint changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockedView : MonoBehaviour
{
    public int myValue;
    public bool bg;

    public Sprite highlet;
    public Sprite normalone;


    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if (bg)
        {

            // The name must be longer than four characters with an integer after them, or
            // Substring or Parse throws; for example, "Item7" gives 7, unlocked once
            // "unLockedFidjets" is 7 or more.
            if (int.Parse(this.name.Substring(4)) <= PlayerPrefs.GetInt("unLockedFidjets"))
            {
                if (int.Parse(this.name.Substring(4)) == PlayerPrefs.GetInt("present"))
                {
                    this.GetComponent<Image>().sprite = highlet;
                    this.GetComponent<Image>().color = Color.white;
                }
                else
                {
                    this.GetComponent<Image>().sprite = normalone;
                    this.GetComponent<Image>().color = Color.grey;
                }
                
            }
            else
            {
                this.GetComponent<Image>().sprite = normalone;
                this.GetComponent<Image>().color = Color.gray;
            }
        }
        else
        {
            Debug.Log(this.name.Substring(4));
            if (int.Parse(this.name.Substring(4)) <= PlayerPrefs.GetInt("unLockedFidjets"))
            {
                this.GetComponent<Image>().color = Color.white;
            }
            else
            {
                this.GetComponent<Image>().color = new Color(0.2f,0.2f,0.2f,0.2f);
            }
        }

    }


}
