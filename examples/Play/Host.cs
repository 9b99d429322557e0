using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part for the game's scripts: loads scene 0, runs frames and takes the typed
/// commands (click, key, drive, goto, wait, show, prefs, quit), one a line.
/// </summary>
public class Host
{
	public const float Frame = 0.02f;

	/// <summary>Registers the layers, prefabs and scenes, loads PlayerPrefs from prefsFile (if
	/// any), loads scene 0 and runs its first frame.</summary>
	public Host(string prefsFile = null)
	{
		Engine.Reset();
		Scenes.Register();
		if (prefsFile != null) PlayerPrefs.Load(prefsFile);
		Application.LoadLevel(0);
		Engine.Step(Frame);
		Engine.Step(Frame);
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Frame); i++) Engine.Step(Frame);
	}

	/// <summary>Runs one command and returns what it prints.</summary>
	public string Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		string result = "";
		switch (w[0])
		{
			case "click" when w.Length >= 3: result = Click(w[1], w[2], string.Join(" ", w.Skip(3))); break;
			case "key" when w.Length == 2 && Enum.TryParse(w[1], out KeyCode key): Engine.Press(key); break;
			case "drive" when w.Length >= 2:
				Engine.SetAxis("Vertical", Number(w[1]));
				Engine.SetAxis("Horizontal", w.Length > 2 ? Number(w[2]) : 0f);
				break;
			case "goto" when w.Length >= 2: result = Goto(string.Join(" ", w.Skip(1))); break;
			case "wait" when w.Length == 2: Wait(Number(w[1])); return "";
			case "show": return Show();
			case "prefs": return string.Join("\n", PlayerPrefs.All.Select(p => p.Key + " = " + p.Value));
			case "quit": return "";
			default: return "unknown command: " + line.Trim();
		}
		Engine.Step(Frame);
		return result;
	}

	static float Number(string s) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f;

	/// <summary>Calls the method on the active object as a button's click would.</summary>
	static string Click(string objectName, string method, string argument)
	{
		GameObject target = GameObject.Find(objectName);
		if (!target) return "no active object " + objectName;
		if (target.GetComponent<Button>() is Button b && !b.interactable) return objectName + " can't be pressed";
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || m.GetParameters().Length > 1) continue;
			try
			{
				object[] args = m.GetParameters().Select(p => p.ParameterType == typeof(GameObject)
					? Engine.Objects.FirstOrDefault(g => g.name == argument)
					: Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
				if (m.Invoke(script, args) is IEnumerator routine) script.StartCoroutine(routine);
			}
			catch (FormatException) { return method + " can't take \"" + argument + "\""; }
			catch (TargetInvocationException e) { return "Error: " + e.InnerException.Message; }
			return "";
		}
		return objectName + " has no " + method;
	}

	/// <summary>Puts the player's car eight metres before the object, facing it, at rest.</summary>
	static string Goto(string objectName)
	{
		GameObject target = GameObject.Find(objectName), car = GameObject.FindGameObjectWithTag("Player");
		if (!target || !car) return "no active object " + (target ? "tagged Player" : objectName);
		Vector3 d = target.transform.position - car.transform.position;
		d.y = 0;
		d = d.sqrMagnitude > 0.01f ? d.normalized : car.transform.forward;
		car.transform.position = new Vector3(target.transform.position.x, car.transform.position.y, target.transform.position.z) - d * 8f;
		car.transform.rotation = Quaternion.LookRotation(d);
		car.GetComponent<Rigidbody>().velocity = Vector3.zero;
		return "";
	}

	/// <summary>The active panels (the children of a Canvas), what they show, and the coins.</summary>
	public static string Show()
	{
		var s = new StringBuilder($"scene: {Application.loadedLevelName}  coins: {PlayerPrefs.GetInt("PlayerCoins")}\npanels:");
		GameObject[] active = Engine.Objects.Where(g => g.activeInHierarchy).ToArray();
		foreach (GameObject g in active.Where(g => g.transform.parent && g.transform.parent.name == "Canvas")) s.Append(" " + g.name);
		foreach (GameObject g in active)
		{
			if (g.GetComponent<Text>() is Text t && t.text != "") s.Append($"\n  {g.name}: {t.text.Replace("\n\r", " / ")}");
			if (g.GetComponent<Image>() is Image i && i.sprite) s.Append($"\n  {g.name}: [{i.sprite.name}]");
			if (g.GetComponent<Slider>() is Slider v) s.Append($"\n  {g.name}: {v.value:0.00}");
		}
		return s.ToString();
	}
}
