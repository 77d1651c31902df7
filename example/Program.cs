// The start: does Unity's part for the scripts. Registers the two scenes, loads the menu, runs the
// frame loop and takes typed button clicks from standard input, one a line:
// "<Component> <Method> [int]" calls that public method on the scene's component, "wait <seconds>"
// plays that much time. Ends at the end of input or on Application.Quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

var quit = false;
Application.quitting += () => quit = true;
Scenes.Register();
Application.LoadLevel(0);
Host.Play(0.04f);
Show();
for (string line; !quit && (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 2 && words[0] == "wait")
        Host.Play(float.Parse(words[1], CultureInfo.InvariantCulture));
    else if (!Click(words))
        Console.WriteLine("unknown click: " + line);
    Show();
}

static bool Click(string[] words)
{
    var script = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(s => s.GetType().Name == words.ElementAtOrDefault(0));
    var method = script?.GetType().GetMethod(words.ElementAtOrDefault(1) ?? "");
    if (method == null || method.GetParameters().Length != words.Length - 2)
        return false;
    method.Invoke(script, method.GetParameters().Select(p => Convert.ChangeType(words[2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
    return true;
}

static void Show()
{
    var texts = UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled && t.text != null).Select(t => t.gameObject.name + ": " + t.text);
    Console.WriteLine($"[scene {SceneManager.GetActiveScene().buildIndex}, panel {GuiManager.instance.currentpanel}, timeScale {Time.timeScale}] " + string.Join(" | ", texts));
}
