// A plain stand-in for the ad plugin (namespace iTS, class GPA), which can't be had here: it
// shows no ad and only logs the number asked for.
using UnityEngine;

namespace iTS {
	public class GPA {
		public static GPA Instance = new GPA();

		public void ShowAd(int ad){
			Debug.Log("ShowAd " + ad + ": no ad shown (ad plugin stand-in)");
		}
	}
}
