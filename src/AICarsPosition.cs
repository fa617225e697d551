using UnityEngine;

/// <summary>
/// Sits on each AI car. hitFinishLine is 1 as a race starts and each AI car over the "FinishLine"
/// trigger moves it on by one, so when the player crosses it holds the player's place.
/// </summary>
public class AICarsPosition : MonoBehaviour {

	public static int hitFinishLine = 1;
	public bool finished;

	void Start () {
		hitFinishLine = 1;
	}

	void OnTriggerEnter (Collider col) {
		if (col.gameObject.name == "FinishLine" && !finished) {
			finished = true;
			hitFinishLine++;
		}
	}
}
