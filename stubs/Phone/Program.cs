// Stands in for the phone's user: reads one command a line from standard input and plays it on the Phone.
using System;
using System.Globalization;

public static class Program
{
	public static void Main()
	{
		Phone phone = new Phone();
		string line;
		while (!phone.HasQuit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			string arg = words.Length > 1 ? words[1].Trim() : "";
			try
			{
				switch (words[0])
				{
					case "wait": phone.Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
					case "tap": phone.Tap(arg); break;
					case "hold": phone.Hold(); break;
					case "release": phone.Release(); break;
					case "key": phone.Key(arg); break;
					case "answer": phone.Answer(arg); break;
					case "show": Console.WriteLine(phone.Show()); break;
					case "quit": return;
					default: Console.WriteLine("error: unknown command " + line.Trim()); break;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}
}
