/*
 * Initializes Unity Ads on start, shows an ad once one becomes ready, and offers a public call to
 * show one on demand.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class UnityAvertisement : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
		Advertisement.Initialize("YOUR_GAME_ID");
		StartCoroutine(ShowAdWhenReady());
		yield return new WaitForSeconds(2.0f);
	}
	
	IEnumerator ShowAdWhenReady() {
		// Polls once per frame until an ad is ready.
		while (!Advertisement.IsReady()) {
			yield return null;
		}
		Advertisement.Show();
	}
public void UnityAdShow()
{
		// Unlike ShowAdWhenReady, this skips the readiness check.
		Advertisement.Show();
}
}
