// Stand-in for Unity's Handheld: a vibration is printed.
namespace UnityEngine
{
	public static class Handheld
	{
		public static void Vibrate() { System.Console.WriteLine("[Handheld] vibrate"); }
	}
}
