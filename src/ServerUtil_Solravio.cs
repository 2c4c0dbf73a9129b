using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

public class ServerUtil_Solravio {

	/// <summary>
	/// Splits on commas and keeps field order; an empty field becomes 0 and a field that fails
	/// int.TryParse is dropped, so "1,,x,3" gives [1, 0, 3] and a trailing comma adds a final 0.
	/// </summary>
	public static List<int> IntArrangement(string output){
		List<int> list = new List<int>();
		string[] numbers = output.Split(',');
		
		for (int i = 0; i < numbers.Length; i++) {
			int number;
			if(string.IsNullOrEmpty(numbers[i])){
				list.Add(0);
			}else{
				if(int.TryParse(numbers[i], out number)){
					list.Add(number);
				}
			}
		}
		return list;
	}
	/// <summary>
	/// Empty fields are skipped, so "a,,b," gives [a, b].
	/// </summary>
	public static List<string> StringArrangement(string output){
		List<string> list = new List<string>();
		string[] strings = output.Split(',');
		
		for (int i = 0; i < strings.Length; i++) {
			if(!string.IsNullOrEmpty(strings[i])){
				list.Add(strings[i]);
			}
		}
		return list;
	}
	public static List<string> MultipleStringsArrangement(string output){
		List<string> list = new List<string>();
		string[] strings = output.Split('|');
		for (int i = 0; i < strings.Length; i++) {
			// Fields containing a newline are dropped along with empty ones.
			if(!string.IsNullOrEmpty(strings[i]) && !strings[i].Contains("\n")){
				list.Add(strings[i]);
			}
		}
		return list;
	}
	public static string DateTimeToString(DateTime dateTime){
		// Fixed-width zero-padded fields give a yyyy-MM-dd HH:mm:ss string, with seconds as the
		// smallest unit.
		string date = string.Format("{0:D4}-{1:D2}-{2:D2}", dateTime.Year, dateTime.Month, dateTime.Day);
		string time = string.Format("{0:D2}:{1:D2}:{2:D2}", dateTime.Hour, dateTime.Minute, dateTime.Second);
		return (date + " " + time);
	}
	/// <summary>
	/// Codes 35 to 39 map to 1 to 5 and 40 maps to 9; 41 to 63 quietly return 0, while any other
	/// code is logged and also returns 0.
	/// </summary>
	public static int RewardType(int serverRewardType){
		if (serverRewardType == 35) { return 1; }
        else if (serverRewardType == 36) { return 2; }
        else if (serverRewardType == 37) { return 3; }
        else if (serverRewardType == 38) { return 4; }
        else if (serverRewardType == 39) { return 5; }
        else if (serverRewardType == 40) { return 9; }
        else if (serverRewardType > 40 && serverRewardType <= 63) { return 0;}
        else { 
			UnityEngine.Debug.Log("Wrong Index: " + serverRewardType);
			return 0;	
		}
	}
}
