// The commands the start reads, one a line:
//   Type.Method [arg ...]   call a public method of the game's own code, as a button's onClick
//                           would: static, or on the first active component of that type
//   click ObjectName        click the Button on that active object
//   key KeyCode             press a key (Escape, ...) in the next frame
//   hold Button seconds     hold an Input Manager button (Up, Down) while time passes
//   wait seconds            let simulated time pass, in frames of 1/60 s
//   print Type.member...    print a member of the first component of Type (Type[ObjectName] for
//                           a given object), or a static member, following further .members
//   pref Key                print a PlayerPrefs key
// Each call, click or key is followed by one frame. Lines starting with # are skipped.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    private const float Frame = 1 / 60f;

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        try
        {
            switch (words[0])
            {
                case "wait":
                    Engine.Run(Number(words[1]));
                    break;
                case "key":
                    Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                    Engine.Frame(Frame);
                    break;
                case "hold":
                    Input.HoldButton(words[1], true);
                    Engine.Run(Number(words[2]));
                    Input.HoldButton(words[1], false);
                    break;
                case "click":
                    Button button = Engine.objects.First(g => g.name == words[1] && g.activeInHierarchy).GetComponent<Button>();
                    if (button.interactable) button.onClick.Invoke();
                    else Console.WriteLine(words[1] + " is not interactable");
                    Engine.Frame(Frame);
                    break;
                case "print":
                    Console.WriteLine(words[1] + " = " + Format(Resolve(words[1])));
                    break;
                case "pref":
                    string key = string.Join(" ", words.Skip(1));
                    Console.WriteLine(key + " = " + (!PlayerPrefs.HasKey(key) ? "(none)" : PlayerPrefs.GetString(key, null) ?? PlayerPrefs.GetInt(key).ToString()));
                    break;
                default:
                    Call(words[0], words.Skip(1).ToArray());
                    Engine.Frame(Frame);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
    }

    private static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    private static Type FindType(string name, bool gameOnly)
    {
        var types = typeof(GameManager1).Assembly.GetTypes().Where(t => t.Name == name && (t.Namespace == null || !gameOnly));
        return types.OrderBy(t => t.Namespace != null).FirstOrDefault() ?? throw new ArgumentException("no type " + name);
    }

    private static void Call(string target, string[] args)
    {
        int dot = target.LastIndexOf('.');
        Type type = FindType(target.Substring(0, dot), true);
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
            .First(m => m.Name == target.Substring(dot + 1) && m.GetParameters().Length >= args.Length);
        object instance = method.IsStatic ? null : Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null)
            ?? throw new ArgumentException("no active " + type.Name);
        object[] values = method.GetParameters().Select((p, i) => i >= args.Length ? p.DefaultValue
            : p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i])
            : Convert.ChangeType(args[i], p.ParameterType == typeof(object) ? typeof(string) : p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(instance, values);
    }

    public static object Resolve(string path)
    {
        string[] parts = path.Split('.');
        string[] head = parts[0].TrimEnd(']').Split('[');
        Type type = FindType(head[0], false);
        object value = !typeof(Component).IsAssignableFrom(type) ? null
            : Engine.objects.Where(g => head.Length == 1 || g.name == head[1]).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
        for (int i = 1; i < parts.Length; i++) value = Member(value, i == 1 ? type : value.GetType(), parts[i]);
        return value;
    }

    private static object Member(object target, Type type, string name)
    {
        const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo field = t.GetField(name, all);
            if (field != null) return field.GetValue(target);
            PropertyInfo property = t.GetProperty(name, all);
            if (property != null) return property.GetValue(target);
        }
        throw new ArgumentException("no member " + name + " in " + type.Name);
    }

    private static string Format(object value)
    {
        if (value == null) return "null";
        if (value is IEnumerable items && !(value is string)) return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
