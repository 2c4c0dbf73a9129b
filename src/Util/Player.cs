/*
 * Provides two player helpers: a coroutine that sets GameManager.Instance._Player invincible for a
 * given time, and a mapping from a color index to a fixed player tint.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Util {
	public static class Player {
        /// <summary>
        /// Must be started with StartCoroutine. It returns at once when no player exists; otherwise
        /// it sets _isInvincible, waits onTime seconds and then clears the flag. WaitForSeconds
        /// follows Time.timeScale, so a time scale of 0 pauses the countdown.
        /// </summary>
        public static IEnumerator Invincible(float onTime) {
            if(GameManager.Instance._Player == null) { yield break; }

            GameManager.Instance._Player._isInvincible = true;

            yield return new WaitForSeconds(onTime);

            GameManager.Instance._Player._isInvincible = false;

            yield break;
        }

        /// <summary>
        /// Covers indexes 0 to 10, which includes the 1..10 range that colorNo takes in CardTools.
        /// Index 0 and any unlisted index give white, and unlisted indexes also log the value. The
        /// Color32 converts to Color on return, so index 7's (255, 51, 0) becomes about (1.0, 0.2,
        /// 0.0).
        /// </summary>
        public static Color PlayerColor(int index) {
            Color32 color = Color.white;
            switch(index) {
                case 10:
                    color = new Color32(0, 239, 221, 255);
                    break;
                case 9:
                    color = new Color32(126, 48, 141, 255);
                    break;
                case 8:
                    color = new Color32(58, 249, 89, 255);
                    break;
                case 7:
                    color = new Color32(255, 51, 0, 255);
                    break;
                case 6:
                    color = new Color32(234, 94, 117, 255);
                    break;
                case 5:
                    color = new Color32(131, 225, 255, 255);
                    break;
                case 4:
                    color = new Color32(255, 153, 204, 255);
                    break;
                case 3:
                    color = new Color32(255, 0, 102, 255);
                    break;
                case 2:
                    color = new Color32(255, 209, 141, 255);
                    break;
                case 1:
                    color = new Color32(211, 244, 127, 255);
                    break;
                case 0:
                    color = Color.white;
                    break;
                default:
                    Debug.Log("Wrong Index: " + index);
                    break;
            }

            return color;
        }
    }
}
