/*
 * Moves earned stars into their slots with iTween once GamePlay reports a star count, one to three
 * of them in sequence.
 */
using UnityEngine;
using System.Collections;

public class StarsAnimationControllerScript : MonoBehaviour {
	
	public GameObject SourceStar1, DestinationStar1;
	public GameObject SourceStar2, DestinationStar2;
	public GameObject SourceStar3, DestinationStar3;
	
	/// <summary>
	/// Latches true after the first count from 1 to 3 is seen, so later changes to the count start
	/// no further animation.
	/// </summary>
	public bool AnimationFlag;
	
	
	// Use this for initialization
	void Start () {
		
		AnimationFlag = false;
	}
	
	public void Stars1Animation(){
		
		iTween.MoveTo(SourceStar1, DestinationStar1.transform.position,1f);
	}
	
	/// <summary>
	/// Each move takes 1 second and the wait matches it, so star two leaves as star one arrives;
	/// three stars take 3 seconds in all.
	/// </summary>
	IEnumerator Stars2Animation(){
		
		iTween.MoveTo(SourceStar1, DestinationStar1.transform.position,1f);
		yield return new WaitForSeconds(1f);
		iTween.MoveTo(SourceStar2, DestinationStar2.transform.position,1f);
	}
	
	IEnumerator Stars3Animation(){
		
		iTween.MoveTo(SourceStar1, DestinationStar1.transform.position,1f);
		yield return new WaitForSeconds(1f);
		iTween.MoveTo(SourceStar2, DestinationStar2.transform.position,1f);
		
		yield return new WaitForSeconds(1f);
		iTween.MoveTo(SourceStar3, DestinationStar3.transform.position,1f);
	}
	// Update is called once per frame
	void Update () {
		
		if(!AnimationFlag)
        {
            if (GamePlay.StarsCollectedNumber == 1)
            {
                Stars1Animation();
                AnimationFlag =true;
            }
            
            if(GamePlay.StarsCollectedNumber == 2)
            {
                
                StartCoroutine(Stars2Animation());
             AnimationFlag=true;
            }

            if (GamePlay.StarsCollectedNumber == 3)
            {
                StartCoroutine(Stars3Animation());
                AnimationFlag=true;
                

            }
        }
		
	}
}
