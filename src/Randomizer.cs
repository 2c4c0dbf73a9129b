/*
 * Repeatedly picks one name from the array by a random tally and logs it. For each of ceil(timer)
 * seconds, at least one, it adds 100 random hits; e.g. timer 2.5 gives 3 seconds and 300 hits. It
 * then logs the name with the most hits and waits half a second.
 */
using UnityEngine;
using System.Collections;

public class Randomizer : MonoBehaviour {

	public float timer;

	private string[] characterNameArray = {"Raynor", "Kerrigan", "Artanis", "Swann", "Zagara", "Vorazun", "Karax", "Abathur", "Alarak", "Nova", "Stukov"};

	private IEnumerator Start () {

		while (true) {
			timer = Mathf.Max (timer, 1);

			int[] intArray = new int[characterNameArray.Length];

			for (int i = 0; i < timer; i++) {
				for (int a = 0; a < 100; a++) {
					intArray [Random.Range (0, intArray.Length)]++;
				}
				yield return new WaitForSeconds (1);
			}

			int highestIndex = 0;
			for (int b = 1; b < intArray.Length; b++) {
				if (intArray [highestIndex] < intArray [b]) {
					highestIndex = b;
				}
				else if (intArray [highestIndex] == intArray [b]) {
					// Ties are settled by a coin flip against the current leader as the scan goes.
					highestIndex = Random.Range (0f, 1f) < 0.5f ? b : highestIndex;
				}
			}
			Debug.Log (characterNameArray [highestIndex]);
			yield return new WaitForSeconds (0.5f);
		}
	}
}
