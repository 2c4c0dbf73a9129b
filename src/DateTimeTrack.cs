/*
 * Serializable holder mapping string keys to DateTime values for saved timestamps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class DateTimeTrack
{
	public Dictionary<string, DateTime> _TimeDictionary = new Dictionary<string, DateTime>(); // 로컬UtcTime, 영구하트사용시간, 잠긴아이템해금시간
}
