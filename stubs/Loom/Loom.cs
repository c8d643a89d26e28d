// Stand-in for the community "Loom" threading helper (maxThreads): the game sets the worker count at start; nothing here runs on another thread.
public static class Loom
{
	public static int maxThreads = 8;
}
