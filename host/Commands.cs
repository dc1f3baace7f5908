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
					case "click": Click(words[1], words.Skip(2).ToArray()); break;
					case "button": Button(words[1]); break;
					case "touch": Touch(words[1], new Vector2(Num(words[2]), Num(words[3]))); break;
					case "key": Input.StandInPressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); Engine.Frame(); break;
					case "collide": Collide(words[1], words[2]); break;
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

		/// <summary>The active component of the named class: the one a player can see and press.</summary>
		static Component Active(string cls)
		{
			var found = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(c => c.GetType().Name == cls).ToList();
			return found.FirstOrDefault(c => c.isActiveAndEnabled) ?? found.FirstOrDefault()
				?? throw new ArgumentException("no " + cls + " in the scene");
		}

		// An editor-wired button handler: a public method of the active component.
		static void Click(string target, string[] args)
		{
			var (cls, name) = Split(target);
			var c = Active(cls);
			var m = c.GetType().GetMethods(Any).First(x => x.Name == name && x.GetParameters().Length == args.Length);
			var values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
			m.Invoke(c, values);
			Engine.Frame();
		}

		static object Convert(string s, Type t)
		{
			if (t.IsEnum) return Enum.Parse(t, s, true);
			if (t == typeof(string)) return s;
			return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
		}

		// A code-wired button: invokes the Button field's onClick as a tap on it does.
		static void Button(string target)
		{
			var (cls, name) = Split(target);
			var c = Active(cls);
			var button = (UnityEngine.UI.Button)Field(c.GetType(), name).GetValue(c);
			button.onClick.Invoke();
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

		static GameObject Find(string name)
		{
			return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
				.FirstOrDefault(g => g.activeInHierarchy && g.name == name) ?? throw new ArgumentException("no active " + name);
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
		}
	}
}
