// The launcher's command line: `dotnet run --project stubs/Device -- [--data DIR]` starts the app on
// the stand-in host, prints its screen, then reads one command a line from stdin.
using System;
using System.IO;

namespace Device
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var index = Array.IndexOf(args, "--data");
            var data = index >= 0 && index + 1 < args.Length
                ? args[index + 1]
                : Path.Combine(Path.GetTempPath(), "cityguide-device-" + Guid.NewGuid().ToString("N"));
            var phone = Phone.Start(data);
            Console.Write(phone.Screen());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Console.WriteLine("> " + line);
                Console.Write(phone.Run(line));
            }
            return 0;
        }
    }
}
