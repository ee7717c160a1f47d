using UnityEngine;

public class IntroMusic : MonoBehaviour {
    private bool started = false;

    public GameObject otherMusic;
	// Use this for initialization
	void Start () {
        audio.Play();        
	}
	
	// Update is called once per frame
	void Update () {
        // play level 2 music
        if (audio.isPlaying == false && started == false)
        {
            otherMusic.audio.Play();            
            started = true;
        }       
	}
}
