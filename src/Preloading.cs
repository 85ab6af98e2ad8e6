using UnityEngine;

public class Preloading : MonoBehaviour {


	private void accountsAreAvailable(bool accountAvailable) {
		if(accountAvailable)
		{
			try{
				RENVATEC.connectGooglePlay(null,startGame);
			}catch (System.Exception){
				startGame ();
			}
			
		}else
			startGame();
	}

	// Use this for initialization
	void Start () {
		RENVATEC.setUp();
		//CHECK ONLY AVAILABILITY OF ACCOUNTS ACCOUNT, DONT TRY TO CONNECT HERE CAUSE IT TKAES TOO LONG FOR FIRST SCREEN!
		Debug.Log("Preloading.cs - Start()");
		RENVATEC.checkForGoogleAccounts (this.accountsAreAvailable);



		//StartGame is now in method accountsAreAvailable, after the check if there is any available google Account. Otherwise connectAttempt will fail lately.
	}

	private void startGame()
	{

		Debug.Log("Preloading.cs - StartGame()");
        RENVATEC.PRELOADING_DONE = true;

		Application.LoadLevel ("Splash");
	}

}
