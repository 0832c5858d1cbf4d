/*
 * Button handlers that load the KamTest or Title scene and start or stop LobiManager recording,
 * muting audio while recording.
 */
using UnityEngine;
using Garvevik;

public class kamTestManager : MonoBehaviour {

	public void toKamTEST(){
		Application.LoadLevel ("KamTest");
	}

	public void toTitle(){
		Application.LoadLevel ("Title");
	}

	public void RecTest(){
		AudioListener.volume = 0f;

		LobiManager.Rec ();
	}

	public void RecStop(){
		AudioListener.volume = 0.36f;

		LobiManager.Stop();
		LobiManager.ShowView ("Test", "TEST");
	}


}
