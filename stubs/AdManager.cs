// Stand-in for the ad service: shows no ad, only says on the console that one was shown.
using System;

public class AdManager
{
	public static void Ads()
	{
		Console.WriteLine("Ad shown");
	}
}
