/*
 * Fills five spawn points with AI cars picked at random from the active objects tagged AICar, then
 * destroys the five template cars set in the inspector. All of this runs in Awake, before any
 * Start in the scene.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;


public class RandomSpawning : MonoBehaviour
{
	public Transform spawnPoint1;
	public Transform spawnPoint2;
	public Transform spawnPoint3;
	public Transform spawnPoint4;
	public Transform spawnPoint5;

	public GameObject AIcar1;
	public GameObject AIcar2;
	public GameObject AIcar3;
	public GameObject AIcar4;
	public GameObject AIcar5;


    GameObject[] AICars;
	GameObject selectedCar;
	int index;

	void Awake(){

		SpawnPoint1 ();
		SpawnPoint2 ();
		SpawnPoint3 ();
		SpawnPoint4 ();
		SpawnPoint5 ();

		// Destroy takes effect at the end of the frame, and the spawned copies are separate
		// objects, so they remain.
		Destroy (AIcar1);
		Destroy (AIcar2);
		Destroy (AIcar3);
		Destroy (AIcar4);
		Destroy (AIcar5);

	
	}
	void Start () {
      
    }
    
    void SpawnPoint1 (){
	    // The tag search runs again for each point and Instantiate keeps the tag, so cars spawned
	    // at earlier points are candidates too; with no tagged object, index 0 is out of range and
	    // this throws.
	    AICars = GameObject.FindGameObjectsWithTag ("AICar");
	    // The integer overload excludes the upper bound, so with 5 cars the index is 0 to 4.
	    index = Random.Range (0, AICars.Length);
	    selectedCar = AICars[index];
	    print(selectedCar.name);
	    Instantiate (selectedCar, spawnPoint1.position, spawnPoint1.rotation);

    }
    void SpawnPoint2 (){
	    AICars = GameObject.FindGameObjectsWithTag ("AICar");
	    index = Random.Range (0, AICars.Length);
	    selectedCar = AICars[index];
	    print(selectedCar.name);
	    Instantiate (selectedCar, spawnPoint2.position, spawnPoint2.rotation);

    }
    void SpawnPoint3 (){
	    AICars = GameObject.FindGameObjectsWithTag ("AICar");
	    index = Random.Range (0, AICars.Length);
	    selectedCar = AICars[index];
	    print(selectedCar.name);
	    Instantiate (selectedCar, spawnPoint3.position, spawnPoint3.rotation);

    }
    void SpawnPoint4 (){
	    AICars = GameObject.FindGameObjectsWithTag ("AICar");
	    index = Random.Range (0, AICars.Length);
	    selectedCar = AICars[index];
	    print(selectedCar.name);
	    Instantiate (selectedCar, spawnPoint4.position, spawnPoint4.rotation);

    }
    void SpawnPoint5 (){
	    AICars = GameObject.FindGameObjectsWithTag ("AICar");
	    index = Random.Range (0, AICars.Length);
	    selectedCar = AICars[index];
	    print(selectedCar.name);
	    Instantiate (selectedCar, spawnPoint5.position, spawnPoint5.rotation);

    }
    
    // Update is called once per frame
    void Update () {

    }
}
