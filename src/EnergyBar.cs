using UnityEngine;

/// <summary>
/// The car's fuel gauge. While enabled it drains with game time from the full tank the scene sets;
/// an empty tank raises outofgas, which GamePlay turns into a lost life and clears.
/// </summary>
public class EnergyBar : MonoBehaviour {

	public float fullTank;
	public static bool outofgas;
	float fuel;

	void Start () {
		fuel = fullTank;
	}

	void Update () {
		fuel -= Time.deltaTime;
		if (fuel <= 0) {
			outofgas = true;
		}
	}
}
