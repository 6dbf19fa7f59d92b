using System;

// The start: host [--data DIR] [--screen WxH], then one command a line on standard input.
string data = null;
int width = 1080, height = 1920;
for (int i = 0; i < args.Length; i += 2)
{
    if (args[i] == "--data" && i + 1 < args.Length)
    {
        data = args[i + 1];
    }
    else if (args[i] == "--screen" && i + 1 < args.Length && args[i + 1].Split('x') is [string w, string h])
    {
        width = int.Parse(w);
        height = int.Parse(h);
    }
    else
    {
        Console.Error.WriteLine("usage: host [--data DIR] [--screen WxH]");
        return 2;
    }
}
GameHost host = new GameHost(data, width, height);
string line;
while (!host.HasQuit && (line = Console.ReadLine()) != null)
{
    host.Run(line);
}
if (host.HasQuit)
{
    Console.WriteLine("quit");
}
return 0;
