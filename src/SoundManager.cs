/*
 * Keeps one persistent set of audio sources that other scripts reach through the static instance.
 * Awake makes the first copy the instance and destroys the GameObject of any later copy. Update
 * then rebinds most sources each frame by finding scene objects by name, so the sources of a newly
 * loaded scene replace the old ones. PlaySingle and RandomizeSfx both play through effectsButton.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public AudioSource effectsButton;                  
    public AudioSource levelComp;                  
    public AudioSource levelFail;                 
    public AudioSource timesUp;
    public AudioSource Drone;                    
    public AudioSource machineGunFire;
    public AudioSource ak47Fire;
    public AudioSource blast;
    public AudioSource smallblast;
    public AudioSource enemydeath;
    public AudioSource watersplash;
    public AudioSource writing;
    public AudioSource bullethit;
    public AudioSource racerCount;
    public AudioSource death;
    public AudioSource police;
    public AudioSource cutscenesound;
    public AudioSource musicSource;						//for game backg music	


    /// <summary>
    /// These are the bounds for the random pitch in RandomizeSfx; the float Range can return either
    /// end.
    /// </summary>
    public float lowPitchRange = .95f;
    public float highPitchRange = 1.05f;

    public static SoundManager instance = null;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }


    public void PlaySingle (AudioClip clip)
	{
		effectsButton.PlayOneShot(clip);
	}
	
    

    /// <summary>
    /// Each lookup uses GameObject.Find, so only active objects with these exact names are picked
    /// up. When none is found, the field keeps its previous reference. The source on the object
    /// named music becomes musicSource, and Drone, machineGunFire, ak47Fire and watersplash are
    /// never rebound here.
    /// </summary>
    void Update()
    {
        if(GameObject.Find("writing") != null){
            writing = GameObject.Find("writing").GetComponent<AudioSource>();
        }
        if (GameObject.Find("effectsButton") != null)
        {
            effectsButton = GameObject.Find("effectsButton").GetComponent<AudioSource>();
        }

        if (GameObject.Find("music") != null)
        {
            musicSource = GameObject.Find("music").GetComponent<AudioSource>();
        }

        if (GameObject.Find("levelComp") != null)
        {
            levelComp = GameObject.Find("levelComp").GetComponent<AudioSource>();
        }
        if (GameObject.Find("levelFail") != null)
        {
            levelFail = GameObject.Find("levelFail").GetComponent<AudioSource>();
        }
        if (GameObject.Find("timesUp") != null)
        {
            timesUp = GameObject.Find("timesUp").GetComponent<AudioSource>();
        }
        if (GameObject.Find("enemydeath") != null)
        {
            enemydeath = GameObject.Find("enemydeath").GetComponent<AudioSource>();
        }
        if (GameObject.Find("bullethit") != null)
        {
            bullethit = GameObject.Find("bullethit").GetComponent<AudioSource>();
        }
        if (GameObject.Find("racerCount") != null)
        {
            racerCount = GameObject.Find("racerCount").GetComponent<AudioSource>();

        }
        if (GameObject.Find("death") != null)
        {
            death = GameObject.Find("death").GetComponent<AudioSource>();

        }
        if (GameObject.Find("police") != null)
        {
            police = GameObject.Find("police").GetComponent<AudioSource>();

        }
        if (GameObject.Find("blast") != null)
            {
                blast = GameObject.Find("blast").GetComponent<AudioSource>();
            }
        if (GameObject.Find("smallblast") != null)
        {
            smallblast = GameObject.Find("smallblast").GetComponent<AudioSource>();
        }
        if (GameObject.Find("cutscenesound") != null)
        {
            cutscenesound = GameObject.Find("cutscenesound").GetComponent<AudioSource>();
        }


    }
    
    public void RandomizeSfx(params AudioClip[] clips)
	{
		// The int Range excludes its upper bound, so the index runs from 0 to Length minus 1. With
		// no clips the index is 0, and the array access throws.
		int randomIndex = Random.Range(0, clips.Length);
		float randomPitch = Random.Range(lowPitchRange, highPitchRange);
		// The pitch is left set on effectsButton, so later plays through it, PlaySingle included,
		// keep this pitch until the next call.
		effectsButton.pitch = randomPitch;
		effectsButton.PlayOneShot(clips[randomIndex]);
    }
}
