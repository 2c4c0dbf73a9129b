/*
 * Shared yield instructions, so coroutines can reuse one object instead of allocating a new wait
 * each time, plus countdown coroutines that stop counting while GameManager._isPause is true.
 * WaitPause links the two.
 */
using UnityEngine;
using System;
using System.Collections;

using Lib;

//	Define the custom yield instructions
public class Coroutine {
	public static WaitForFixedUpdate					FixedUpdate				= new WaitForFixedUpdate();
	public static WaitForSeconds						TwentiethASecond		= new WaitForSeconds(0.05f);
	public static WaitForSeconds						TenthASecond			= new WaitForSeconds(0.1f);
	public static WaitForSeconds						QuarterSecond			= new WaitForSeconds(0.25f);
	public static WaitForSeconds						HalfSecond				= new WaitForSeconds(0.5f);
	public static WaitForSeconds						OneSecond				= new WaitForSeconds(1f);
	public static WaitForSeconds						ThreeSeconds			= new WaitForSeconds(3f);
	public static WaitForSeconds						FiveSeconds				= new WaitForSeconds(5f);
	public static WaitWhile								WaitPause				= new WaitWhile(() => { return GameManager._isPause; });

	//	Define the coroutines
	public static IEnumerator WaitForSecondsInPlay(float time) {
		// Each pass subtracts one frame's deltaTime and then waits on WaitPause, so frames spent
		// paused are never subtracted. A time of zero or less ends at once.
		while(time > 0) {
			time											-= Time.deltaTime;
			yield return WaitPause;
		}
	}
	
	//	Define the randomly wait coroutine
	public static IEnumerator WaitForSecondsInPlay(float minTime, float maxTime) {
		float												time					= UnityEngine.Random.Range(minTime, maxTime);
		
		while(time > 0) {
			time											-= Time.deltaTime;
			yield return WaitPause;
		}
	}
}
