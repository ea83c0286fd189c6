/*
 * On press, opens a fixed more-games page in the system browser.
 */
using UnityEngine;

public class OpenLink : MonoBehaviour {

	void OnPress(bool isDown){
		if(isDown) showMoreGames();
	}

	public void showMoreGames(){
		Application.OpenURL("http://publisher.example/more-apps/index.php?id=android");
	}
}
