// The start, as the Android activity does it: Xamarin.Forms' platform, the backend from its
// setting, a new App started and its page shown. Each line read is the user's: the answer to an
// open dialog, or the text of what to tap on the page shown.
using System;
using Jalmevia.Host;

var backendUrl = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
var dataFolder = args.Length > 1 ? args[1] : "data";

Platform.Init(dataFolder);
await Platform.StartApp(backendUrl);

string line;
while ((line = Console.ReadLine()) != null)
{
    var input = line;
    await Platform.MainThread.Run(async () =>
    {
        if (Screen.Dialog != null)
            Screen.Answer(input);
        else if (!Screen.Tap(input))
            Console.WriteLine($"[tap] nothing to tap: {input}");
    });
}
