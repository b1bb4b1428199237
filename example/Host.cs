using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the part of the Unity player that the scripts rely on: loads the scenes, runs the frames
/// and turns typed commands into mouse messages.
/// </summary>
public static class Host
{
    private static bool _started;

    /// <summary>
    /// Registers every scene's builder once and prints each scene that loads.
    /// </summary>
    public static void Start()
    {
        if (_started)
        {
            return;
        }
        _started = true;
        Scenes.Register();
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("scene " + scene.name);
    }

    public static void Load(string scene)
    {
        Start();
        SceneManager.LoadScene(scene);
        Simulation.Step();
    }

    public static void Run(TextReader input)
    {
        Load("Interface");
        string line;
        while ((line = input.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    /// <summary>
    /// Runs one command; a frame passes after each one.
    /// </summary>
    public static void Execute(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "click":
            case "enter":
            case "exit":
                int n = 1;
                if (words.Length > 2 && !int.TryParse(words[2], out n))
                {
                    Console.WriteLine(words[0] + " takes a number after the name: " + words[2]);
                    return;
                }
                GameObject target = words.Length > 1 ? Find(words[1], n) : null;
                if (target == null)
                {
                    Console.WriteLine("no active object: " + (words.Length > 1 ? words[1] : ""));
                    return;
                }
                Mouse(words[0], target);
                break;
            case "wait":
                float seconds;
                if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    Console.WriteLine("wait takes seconds");
                    return;
                }
                Simulation.Wait(seconds);
                return;
            case "show":
                Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
                foreach (GameObject root in Simulation.SceneRoots())
                {
                    Show(root.transform, "  ");
                }
                return;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                return;
        }
        Simulation.Step();
    }

    private static void Mouse(string command, GameObject target)
    {
        if (command == "enter")
        {
            target.SendMessage("OnMouseEnter");
        }
        else if (command == "exit")
        {
            target.SendMessage("OnMouseExit");
        }
        else if (target.GetComponent<Button>() != null)
        {
            // A UI button answers through onClick, and only while it is interactable.
            Button button = target.GetComponent<Button>();
            if (button.interactable)
            {
                button.onClick.Invoke();
            }
        }
        else
        {
            target.SendMessage("OnMouseDown");
            target.SendMessage("OnMouseUp");
            target.SendMessage("OnMouseUpAsButton");
        }
    }

    /// <summary>
    /// The n-th (from 1) object active in the scene whose name, or path ending "parent/name", matches.
    /// </summary>
    public static GameObject Find(string nameOrPath, int n = 1)
    {
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject root in Simulation.SceneRoots())
        {
            Collect(root.transform, nameOrPath, found);
        }
        return n >= 1 && n <= found.Count ? found[n - 1] : null;
    }

    private static void Collect(Transform t, string nameOrPath, List<GameObject> found)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        string path = t.name;
        for (Transform p = t.parent; p != null && path.Length < nameOrPath.Length; p = p.parent)
        {
            path = p.name + "/" + path;
        }
        if (path == nameOrPath)
        {
            found.Add(t.gameObject);
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Collect(t.GetChild(i), nameOrPath, found);
        }
    }

    private static void Show(Transform t, string indent)
    {
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        SpriteRenderer sprite = t.GetComponent<SpriteRenderer>();
        Console.WriteLine(indent + t.name + (sprite != null && sprite.color != Color.white ? " " + sprite.color : ""));
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), indent + "  ");
        }
    }
}
