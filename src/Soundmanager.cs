/*
 * Plays star and clap sounds through one shared audio source, reachable through Static once Start
 * has run.
 */
using UnityEngine;
public class Soundmanager : MonoBehaviour {
   public  static Soundmanager Static;
    public AudioSource aud;

    public AudioClip starsound , star3clap;

    void Start () {
	    Static = this ;
	}
	
	public void onCollectStar () 
    {
        aud.PlayOneShot(starsound);
    }
    public void Playclapsound()
    {
        aud.PlayOneShot(star3clap);
    }
}
