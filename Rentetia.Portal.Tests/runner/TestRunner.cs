namespace Rentetia.Portal.Tests
{
	/// <summary>
	/// nunit-console, run from this process: mono Rentetia.Portal.TestRunner.exe Rentetia.Portal.Tests.exe -domain=None
	/// </summary>
	public static class TestRunner
	{
		public static int Main(string[] args)
		{
			return NUnit.ConsoleRunner.Runner.Main(args);
		}
	}
}
