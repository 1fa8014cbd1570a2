using UnityEngine;

public class Sounds : MonoBehaviour {

    public AudioClip[] myClips;
    public AudioClip buttonSound;
    public AudioClip retryMenu;

    
    // Use this for initialization
    void OnEnable () {
        
    }
	
	// Update is called once per frame
	void Update () {
    
    }
    /// <summary>
    /// Spin sounds use this object's AudioSource, whose pitch and volume SwipeScript drives from
    /// spin speed. clipIndex must be a valid index into myClips.
    /// </summary>
    public void SetAudio(int clipIndex)
    {       
        GetComponent<AudioSource>().clip = myClips[clipIndex];
        GetComponent<AudioSource>().Play();
    }
    public void SetButtonAudio()
    {
        // UI sounds go to child 0's AudioSource, so the spin pitch does not affect them.
        transform.GetChild(0).GetComponent<AudioSource>().clip = buttonSound;
        transform.GetChild(0).GetComponent<AudioSource>().Play();
    }
    public void SetRetryAudio()
    {
        transform.GetChild(0).GetComponent<AudioSource>().clip = retryMenu;
        transform.GetChild(0).GetComponent<AudioSource>().Play();
    }
}
