// Stand-in for ELAN's ELANManager: keeps the scheduled notifications (number -> IDs) and prints each change.
using System;
using System.Collections.Generic;

public class ELANManager {
	public static Dictionary<int, string> userInfo = new Dictionary<int, string>();
	static int lastNumber = 0;

	internal static void Schedule(ELANNotification n) {
		lastNumber++;
		userInfo[lastNumber] = n.IDs;
		Console.WriteLine("[ELAN] scheduled #" + lastNumber + " '" + n.IDs + "' in " + n.delay + " s: " + n.message);
	}

	public static void CancelLocalNotification(int id) {
		userInfo.Remove(id);
		Console.WriteLine("[ELAN] cancelled #" + id);
	}

	public static void CancelAllNotifications() {
		userInfo.Clear();
		Console.WriteLine("[ELAN] cancelled all");
	}
}
