// The start, which does the host's part: loads scene 0, runs frames from typed lines and prints what
// the player would see. A line names the keys held (W S A D, UpArrow..., F, R) and may end in a number
// of frames (1 if none); "restart" clicks the panels' Restart button.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

SceneManager.scenes[0] = Scene0.Build;
SceneManager.LoadScene(0);
for (string line; (line = Console.ReadLine()) != null;)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (line.Trim() == "restart")
    {
        GameObject.Find("Restart").GetComponent<Restart>().RestartScene();
    }
    else
    {
        bool counted = words.Length > 0 && int.TryParse(words[^1], out _);
        int frames = counted ? int.Parse(words[^1]) : 1;
        KeyCode[] keys;
        try
        {
            keys = words.Take(words.Length - (counted ? 1 : 0)).Select(Enum.Parse<KeyCode>).ToArray();
        }
        catch (ArgumentException)
        {
            Console.WriteLine("unknown key in: " + line);
            continue;
        }
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(keys);
        }
    }
    GameObject player = GameObject.Find("Player"), timer = GameObject.Find("Timer");
    string panel = GameObject.Find("Win").activeSelf ? "win" : GameObject.Find("Fail").activeSelf ? "fail" : "none";
    Console.WriteLine(GameObject.Find("Count").GetComponent<Text>().text + " | timer " + (timer == null ? "gone" : timer.GetComponent<Text>().text) + " | panel " + panel);
    Console.WriteLine("player " + player.transform.position + " heading " + player.transform.eulerAngles.y.ToString("0") + " | camera " + GameObject.Find("Camera").transform.position);
    Console.WriteLine(string.Join(", ", Engine.objects.Where(o => o.GetComponent<AttractAndRepel>() != null).Select(o => o.name + " " + o.transform.position)));
}
