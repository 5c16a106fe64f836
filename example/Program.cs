// The example host: plays the engine's part for the game's scripts. It builds the scene, then reads
// commands from standard input, one a line, and runs frames in between:
//   click X Y                 mouse button 0 down at that screen point for one frame
//   key NAME                  that KeyCode down for one frame
//   wait SECONDS              runs frames for that long
//   send OBJECT METHOD [ARG]  SendMessage to that object, ARG read as the method's parameter type
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

Scene.Build();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "click":
                Host.Click(Number(words[1]), Number(words[2]));
                break;
            case "key":
                Host.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                Host.Run(Number(words[1]));
                break;
            case "send":
                Send(GameObject.Find(words[1]) ?? throw new FormatException(), words[2], words.ElementAtOrDefault(3));
                break;
            default:
                throw new FormatException();
        }
    }
    catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is OverflowException)
    {
        Console.WriteLine("not a command: " + line);
    }
}

static float Number(string word)
{
    return float.Parse(word, CultureInfo.InvariantCulture);
}

static void Send(GameObject target, string methodName, string arg)
{
    MethodInfo method = target.GetComponents<MonoBehaviour>()
        .Select(s => s.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        .FirstOrDefault(m => m != null && m.GetParameters().Length == (arg == null ? 0 : 1)) ?? throw new FormatException();
    object value = null;
    if (arg != null)
    {
        Type type = method.GetParameters()[0].ParameterType;
        value = type.IsEnum ? Enum.Parse(type, arg) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }
    target.SendMessage(methodName, value);
}
