/*
 * Keeps one MusicManager alive across scene loads; the first instance persists, and any later one
 * destroys its own object in Awake.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

	private static MusicManager instance = null;
	public static MusicManager Instance
	{
		get { return instance; }
	}
	void Awake()
	{
		
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);

			return;
		}
		else
		{
			instance = this;
		}

		DontDestroyOnLoad(this.gameObject);
	}
}
