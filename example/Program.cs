// The example host: starts the game scene, runs the loop, and turns typed lines into what
// Unity's input and buttons would do (see README.md for the commands).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Scene.Build();
		string line;
		while ((line = Console.ReadLine()) != null && Run(line))
		{
		}
	}

	// Runs one typed line; false once the game has asked for a level this example does not hold.
	public static bool Run(string line)
	{
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (a.Length > 0 ? a[0] : "")
			{
				case "":
					break;
				case "wait":
					for (int i = (int)Math.Round(Number(a[1]) * 50); i > 0 && Engine.levelToLoad == null; i--)
					{
						Engine.Frame(0.02f);
					}
					break;
				case "call":
					Call(Find(a[1]), a[2], a.Length > 3 ? a[3] : null);
					break;
				case "move":
					Find(a[1]).transform.position = new Vector3(Number(a[2]), Number(a[3]), Number(a[4]));
					break;
				case "look":
					Find(a[1]).transform.LookAt(new Vector3(Number(a[2]), Number(a[3]), Number(a[4])));
					break;
				case "get":
					Console.WriteLine(Get(Find(a[1]), a));
					break;
				default:
					Console.WriteLine("unknown command: " + a[0]);
					break;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("error: " + (e.InnerException ?? e).GetType().Name + ": " + (e.InnerException ?? e).Message);
		}
		if (Engine.levelToLoad == "game")
		{
			Scene.Build();
		}
		else if (Engine.levelToLoad != null)
		{
			Console.WriteLine("Level \"" + Engine.levelToLoad + "\" is not part of this example: the run ends.");
			return false;
		}
		return true;
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// A scene object by name, active or not; "A/B" names B under A.
	public static GameObject Find(string path)
	{
		string[] names = path.Split('/');
		GameObject g = Engine.objects.FirstOrDefault(o => o.name == names[0]);
		foreach (string n in names.Skip(1))
		{
			g = g == null || g.transform.FindChild(n) == null ? null : g.transform.FindChild(n).gameObject;
		}
		if (g == null)
		{
			throw new ArgumentException("no object " + path);
		}
		return g;
	}

	// A button: the public method of the object's component that has it, with the argument it fits.
	static void Call(GameObject g, string method, string arg)
	{
		foreach (Component c in g.GetComponents<Component>())
		{
			foreach (MethodInfo m in c.GetType().GetMethods().Where(m => m.Name == method))
			{
				ParameterInfo[] p = m.GetParameters();
				object value = arg == null ? null : Parse(arg, p.Length == 1 ? p[0].ParameterType : null);
				if (arg == null ? p.Length == 0 : value != null)
				{
					object result = m.Invoke(c, arg == null ? null : new[] { value });
					if (m.ReturnType != typeof(void))
					{
						Console.WriteLine(method + ": " + Show(result));
					}
					return;
				}
			}
		}
		throw new ArgumentException("no method " + method + " on " + g.name + " fits");
	}

	static object Parse(string s, Type type)
	{
		int i;
		float f;
		bool b;
		if (type == typeof(int) && int.TryParse(s, out i))
		{
			return i;
		}
		if (type == typeof(float) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
		{
			return f;
		}
		if (type == typeof(bool) && bool.TryParse(s, out b))
		{
			return b;
		}
		string[] xyz = s.Split(',');
		if (type == typeof(Vector3) && xyz.Length == 3)
		{
			return new Vector3(Number(xyz[0]), Number(xyz[1]), Number(xyz[2]));
		}
		return type == typeof(string) ? s : null;
	}

	static string Get(GameObject g, string[] a)
	{
		if (a.Length < 4)
		{
			return g.name + " active: " + g.activeInHierarchy;
		}
		Component c = g.GetComponents<Component>().FirstOrDefault(k => k.GetType().Name == a[2]);
		if (c == null)
		{
			throw new ArgumentException("no " + a[2] + " on " + g.name);
		}
		FieldInfo field = c.GetType().GetField(a[3]);
		PropertyInfo property = c.GetType().GetProperty(a[3]);
		if (field == null && property == null)
		{
			throw new ArgumentException("no " + a[3] + " on " + a[2]);
		}
		return a[2] + "." + a[3] + ": " + Show(field != null ? field.GetValue(c) : property.GetValue(c));
	}

	// A list as its items, a Text as what the screen shows, an object by its name.
	static string Show(object v)
	{
		if (v is Text)
		{
			return ((Text)v).text;
		}
		if (v is UnityEngine.Object)
		{
			return (UnityEngine.Object)v == null ? "null" : ((UnityEngine.Object)v).name;
		}
		if (v is IEnumerable && !(v is string))
		{
			return string.Join(", ", ((IEnumerable)v).Cast<object>().Select(Show));
		}
		return v == null ? "null" : Convert.ToString(v, CultureInfo.InvariantCulture);
	}
}
