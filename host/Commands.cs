// The player's and the device's input, one typed command a line, and the stand-in's plain rendering of the screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using MenuSystem;
using UnityEngine;
using UnityEngine.StandIn;

namespace Host
{
	public static class Commands
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>Runs one command line; false once the session should end.</summary>
		public static bool Run(string line, TextWriter output)
		{
			var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				return true;
			try
			{
				switch (words[0])
				{
					case "frames": Engine.Frames(int.Parse(words[1])); break;
					case "wait": Engine.Wait(Num(words[1])); break;
					case "click": Click(words[1], words.Skip(2).ToArray(), output); break;
					case "button": Button(words[1], output); break;
					case "type": TypeText(words[1], string.Join(" ", words.Skip(2))); break;
					case "touch": Touch(words[1], new Vector2(Num(words[2]), Num(words[3]))); break;
					case "key": Input.StandInPressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); Engine.Frame(); break;
					case "collide": Collide(words[1], words[2]); break;
					case "pause": Engine.Pause(words[1] == "on"); Engine.Frame(); break;
					case "gui": Gui(words[1], string.Join(" ", words.Skip(2)), output); break;
					case "screen": Screen(output); break;
					case "quit": return false;
					default: output.WriteLine("? unknown command: " + words[0]); break;
				}
			}
			catch (Exception e)
			{
				output.WriteLine("! " + line + ": " + (e is TargetInvocationException t ? t.InnerException : e));
			}
			return true;
		}

		static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>The active component of the named class ("Object/Class": the one on that object): the one a player can see and press.</summary>
		static Component Active(string cls)
		{
			var slash = cls.LastIndexOf('/');
			var found = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(c => c.GetType().Name == cls.Substring(slash + 1)
				&& (slash < 0 || c.gameObject.name == cls.Substring(0, slash))).ToList();
			return found.FirstOrDefault(c => c.isActiveAndEnabled) ?? found.FirstOrDefault()
				?? throw new ArgumentException("no " + cls + " in the scene");
		}

		// A button handler of the active component: an editor-wired public one, or a code-wired private one.
		static void Click(string target, string[] args, TextWriter output)
		{
			var (cls, name) = Split(target);
			var c = Active(cls);
			// The device SDK's callback receiver: only the device sends it its answers, never a player's tap.
			if (c.gameObject.name == StandIns.Device.Receiver)
			{
				output.WriteLine("! " + target + ": the device SDK's callbacks are the device's to call, not a player's");
				return;
			}
			var m = c.GetType().GetMethods(Any).First(x => x.Name == name && x.GetParameters().Length == args.Length);
			var values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
			m.Invoke(c, values);
			Engine.Frame();
		}

		static object Convert(string s, Type t)
		{
			if (t.IsEnum) return Enum.Parse(t, s, true);
			if (t == typeof(string)) return s;
			// A UI pointer event (an IPointerDownHandler's argument) at the screen point "X,Y", as the event system sends it.
			if (t == typeof(UnityEngine.EventSystems.PointerEventData))
			{
				var xy = s.Split(',');
				var point = new Vector2(Num(xy[0]), Num(xy[1]));
				return new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current) { position = point, pressPosition = point };
			}
			return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
		}

		// A code-wired button, tapped as a player taps it (Button.Press: shown, enabled, interactable, not blocked);
		// of several (list rows), "Class.field#n" is the n-th shown one, "Class.field" the first.
		static void Button(string target, TextWriter output)
		{
			var (field, n) = Nth(target);
			var (cls, name) = Split(field);
			var c = Active(cls);
			var button = UnityEngine.Object.FindObjectsOfType(c.GetType()).Cast<Component>().Where(x => ((Behaviour)x).isActiveAndEnabled && (!cls.Contains('/') || x.gameObject.name == c.gameObject.name))
				.Select(x => (UnityEngine.UI.Button)Field(x.GetType(), name).GetValue(x)).Where(b => b != null && b.isActiveAndEnabled).Skip(n - 1).FirstOrDefault()
				?? (n == 1 ? (UnityEngine.UI.Button)Field(c.GetType(), name).GetValue(c) : throw new ArgumentException("no " + target + " shown"));
			if (!button.Press())
				output.WriteLine("- " + target + " does nothing: " + (!button.isActiveAndEnabled ? "hidden" : !button.IsInteractable() ? "greyed" : "blocked by a CanvasGroup"));
			Engine.Frame();
		}

		// Typing into a text input field (TMP_InputField) of the active component.
		static void TypeText(string target, string text)
		{
			var (cls, name) = Split(target);
			var c = Active(cls);
			((TMPro.TMP_InputField)Field(c.GetType(), name).GetValue(c)).text = text;
			Engine.Frame();
		}

		static FieldInfo Field(Type t, string name)
		{
			for (; t != null; t = t.BaseType)
			{
				var f = t.GetField(name, Any | BindingFlags.DeclaredOnly);
				if (f != null) return f;
			}
			throw new MissingFieldException(name);
		}

		// "X#n": X and n (1 when no "#n" is given).
		static (string, int) Nth(string target)
		{
			var hash = target.LastIndexOf('#');
			return hash > 0 ? (target.Substring(0, hash), int.Parse(target.Substring(hash + 1))) : (target, 1);
		}

		static (string, string) Split(string target)
		{
			var dot = target.LastIndexOf('.');
			return (target.Substring(0, dot), target.Substring(dot + 1));
		}

		static void Touch(string phase, Vector2 position)
		{
			Lean.LeanTouch.SimulateFinger(phase == "down" ? 0 : phase == "move" ? 1 : 2, position);
			Engine.Frame();
		}

		// The contact the physics engine would report, to both sides' handlers.
		static void Collide(string a, string b)
		{
			var first = Find(a);
			var second = Find(b);
			Contact(first, second);
			Contact(second, first);
			Engine.Frame();
		}

		// "Name#n": the n-th active object of that name (pooled copies share one name); "Name": the first.
		static GameObject Find(string target)
		{
			var (name, n) = Nth(target);
			return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
				.Where(g => g.activeInHierarchy && g.name == name).Skip(n - 1).FirstOrDefault() ?? throw new ArgumentException("no active " + name);
		}

		static void Contact(GameObject self, GameObject other)
		{
			var collider = other.GetComponent<Collider2D>();
			var collision = new Collision2D
			{
				collider = collider, otherCollider = self.GetComponent<Collider2D>(),
				rigidbody = other.GetComponent<Rigidbody2D>(), otherRigidbody = self.GetComponent<Rigidbody2D>(),
				contacts = new[] { new ContactPoint2D { point = other.transform.position, normal = ((Vector2)(self.transform.position - other.transform.position)).normalized } },
			};
			foreach (var c in self.GetComponents<MonoBehaviour>())
			{
				var isTrigger = collider != null && collider.isTrigger;
				var m = c.GetType().GetMethod(isTrigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", Any);
				if (m != null && c.isActiveAndEnabled)
					m.Invoke(c, new object[] { isTrigger ? (object)collider : collision });
			}
		}

		static void Dump(BrataRen.DataBinding.Core.DataNode node, string path, TextWriter output)
		{
			var value = node.GetValue();
			if (value != null && !(value is System.Collections.ICollection))
				output.WriteLine("ui " + path + " = " + value);
			foreach (BrataRen.DataBinding.Core.DataNode child in (System.Collections.IEnumerable)Field(node.GetType(), "children").GetValue(node))
				Dump(child, path.Length == 0 ? child.NodeId : path + "." + child.NodeId, output);
		}

		// The immediate-mode GUI (the debug console): "press TEXT", "type TEXT" (into a field), "pick TEXT" (a grid entry),
		// each optionally "after LABEL": the first such control after the one showing LABEL. The pass that takes it, then
		// one that draws what it did (as Unity repaints after an input event).
		static void Gui(string what, string rest, TextWriter output)
		{
			var at = rest.LastIndexOf(" after ");
			var kind = what == "press" ? "button" : what == "type" ? "field" : what == "pick" ? "grid" : throw new ArgumentException("gui press|type|pick");
			GUI.StandInInput(kind, at < 0 ? rest : rest.Substring(0, at), at < 0 ? null : rest.Substring(at + 7));
			Engine.Frame();
			if (GUI.StandInInputMissed)
				output.WriteLine("? no " + kind + " for: " + rest);
			Engine.Frame();
		}

		// The stand-in's plain rendering: the open menus, the "ui" context's values, and the texts shown.
		static void Screen(TextWriter output)
		{
			var manager = UnityEngine.Object.FindObjectOfType<MenuManager>();
			var open = manager.GetComponentsInChildren<Menu>(true).Where(m => m.gameObject.activeInHierarchy).Select(m => m.type.ToString());
			output.WriteLine("menu: " + manager.activeMenu?.type + " | open: " + string.Join(", ", open));
			var ui = BrataRen.DataBinding.Core.ContextManager.Inst["ui"];
			if (ui != null)
				Dump(ui.Root, "", output);
			foreach (var text in UnityEngine.Object.FindObjectsOfType<TMPro.TMP_Text>().Where(t => t.isActiveAndEnabled && !string.IsNullOrEmpty(t.text)))
				output.WriteLine("text " + text.name + ": " + text.text);
			foreach (var text in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>().Where(t => t.isActiveAndEnabled && !string.IsNullOrEmpty(t.text)))
				output.WriteLine("text " + text.name + ": " + text.text);
			foreach (var (kind, text) in GUI.StandInControls)
				output.WriteLine("gui " + kind + ": " + text);
		}
	}
}
