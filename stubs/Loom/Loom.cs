// Stand-in for the community "Loom" threading helper (RunAsync, maxThreads): the action runs at once on the calling thread, so a save is on disk when Save returns.
using System;
using UnityEngine;

public static class Loom
{
	public static int maxThreads = 8;

	/// <summary>Runs the action; as Loom's worker does, an exception is caught (and logged) rather than passed on.</summary>
	public static void RunAsync(Action a)
	{
		try
		{
			a();
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}
}
