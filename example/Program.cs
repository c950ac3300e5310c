using System;

/// <summary>
/// The console host: dotnet run --project example -- [SCENE] [CHAPTER], then typed commands.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : "Init", args.Length > 1 ? int.Parse(args[1]) : 1);
		string line;
		while ((line = Console.ReadLine()) != null && Host.Execute(line)) { }
	}
}
