// Stand-in for the Unity engine: the host's side of the engine (the frame loop, the text screen of
// the active UI and typed input), used by the start program and by tests.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		static readonly Stopwatch s_pace = Stopwatch.StartNew();
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public;

		public static string ResourcesRoot { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static bool Quit { get; set; }
		public static bool Pace { get; set; }
		public static bool Verbose { get; set; }

		// One frame: scene load asked for, Start, the contacts begun (Physics), the dragging finger, Update,
		// Invoke, coroutines, LateUpdate, end-of-frame coroutines, then the destroys of the frame. With Pace,
		// at most one frame per 25 ms of real time (Time's step of game time: on a slow machine the game
		// time runs slower than the clock).
		public static void Frame()
		{
			if (Pace)
			{
				int wait = 25 - (int)s_pace.ElapsedMilliseconds;
				if (wait > 0) Thread.Sleep(wait);
				s_pace.Restart();
			}
			Time.Advance();
			SceneManager.LoadPending();
			Lifecycle.CallStart();
			Physics.Step();
			MoveFinger();
			Lifecycle.CallEach("Update");
			Scheduler.RunInvokes();
			Scheduler.RunCoroutines(false);
			Lifecycle.CallEach("LateUpdate");
			Scheduler.RunCoroutines(true);
			Lifecycle.ProcessDestroys();
		}

		// Destroys every object and clears the engine's state, so that a test can start again.
		public static void Reset()
		{
			Lifecycle.Reset();
			Physics.Reset();
			Scheduler.Reset();
			SceneManager.Reset();
			Resources.Reset();
			PlayerPrefs.Reset();
			Application.Reset();
			Time.Reset();
			s_finger = null;
			Quit = false;
		}

		// An active object by name, or by path ("A/B" = B below an object named A); a name with #n, as the screen
		// prints it, is the n-th active object of that name among its siblings ("MyCarItem(Clone)#2/Label").
		public static GameObject FindActive(string nameOrPath)
		{
			if (nameOrPath.IndexOf('#') < 0) return GameObject.Find(nameOrPath);
			string[] parts = nameOrPath.TrimStart('/').Split('/');
			foreach (GameObject go in Lifecycle.LiveObjects())
			{
				int i = parts.Length - 1;
				for (Transform t = go.transform; i >= 0 && t != null && Fits(t, parts[i]); t = t.parent) i--;
				if (i < 0 && go.activeInHierarchy) return go;
			}
			return null;
		}

		static bool Fits(Transform t, string part)
		{
			int hash = part.LastIndexOf('#'), n;
			if (hash < 0 || !int.TryParse(part.Substring(hash + 1), out n)) return t.name == part;
			return t.name == part.Substring(0, hash) && Rank(t) == n;
		}

		// 1 + the active siblings before it of the same name (the roots, for a root).
		static int Rank(Transform t)
		{
			int n = 1;
			foreach (Transform s in t.parent != null ? t.parent.m_children : Lifecycle.Roots().ConvertAll(g => g.transform))
			{
				if (s == t) break;
				if (s.name == t.name && s.gameObject.activeInHierarchy) n++;
			}
			return n;
		}

		// Runs one typed line: click <name|path>, type <name|path> <text>, press/release <name|path>,
		// drag <name|path> <dx> <dy> [frames], show, wait <frames>.
		public static string Execute(string line)
		{
			string[] p = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (p.Length == 0) return "";
			switch (p[0])
			{
				case "show":
					return Screen();
				case "wait":
					int frames;
					if (p.Length < 2 || !int.TryParse(p[1], out frames)) return "usage: wait <frames>\n";
					for (int i = 0; i < frames && !Quit; i++) Frame();
					return "";
				case "click":
				{
					if (p.Length < 2) return "usage: click <name|path>\n";
					GameObject go = FindActive(line.Trim().Substring(p[0].Length).Trim());
					if (go == null) return "no active object " + p[1] + "\n";
					go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
					return "clicked " + go.name + "\n";
				}
				case "type":
				{
					if (p.Length < 2) return "usage: type <name|path> <text>\n";
					GameObject go = FindActive(p[1]);
					if (go == null) return "no active object " + p[1] + "\n";
					string text = p.Length > 2 ? p[2] : "";
					foreach (Component c in go.m_components)
					{
						PropertyInfo prop = c.GetType().GetProperty("value", Members);
						if (prop != null && prop.PropertyType == typeof(string) && prop.CanWrite) { prop.SetValue(c, text); return "typed into " + go.name + "\n"; }
						FieldInfo f = c.GetType().GetField("value", Members);
						if (f != null && f.FieldType == typeof(string)) { f.SetValue(c, text); return "typed into " + go.name + "\n"; }
					}
					return go.name + " takes no text\n";
				}
				case "press":
				case "release":
				{
					if (p.Length < 2) return "usage: " + p[0] + " <name|path>\n";
					GameObject go = FindActive(line.Trim().Substring(p[0].Length).Trim());
					if (go == null) return "no active object " + p[1] + "\n";
					if (p[0] == "release" && s_finger != null && s_finger.go == go) Lift();   // the dragging finger
					else go.SendMessage("OnPress", p[0] == "press", SendMessageOptions.DontRequireReceiver);
					return (p[0] == "press" ? "pressed " : "released ") + go.name + "\n";
				}
				case "drag":
				{
					string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					float dx, dy;
					int held = 10;
					if (a.Length < 4 || !float.TryParse(a[2], out dx) || !float.TryParse(a[3], out dy) || a.Length > 4 && !int.TryParse(a[4], out held))
						return "usage: drag <name|path> <dx> <dy> [frames]\n";
					GameObject go = FindActive(a[1]);
					if (go == null) return "no active object " + a[1] + "\n";
					Drag(go, new Vector2(dx, dy), Math.Max(1, held));
					return "dragging " + go.name + "\n";
				}
				default:
					return "commands: click <name|path>, type <name|path> <text>, press <name|path>, release <name|path>, drag <name|path> <dx> <dy> [frames], show, wait <frames>\n";
			}
		}

		// A finger put on the object (at its point on the screen of NGUI's UI camera, UICamera.currentCamera),
		// moved by (dx, dy) pixels over the next frames (at most 5) and held there, lifted after that many
		// frames or by release: OnPress(true), OnDragStart, OnDrag(delta) while it moves, OnDragEnd,
		// OnPress(false), with UICamera.currentTouch.pos where the finger is, as NGUI sends them. Typed
		// lines go on meanwhile.
		class Finger { public GameObject go; public Vector2 start, at, d; public int frame, frames; public object touch; public FieldInfo pos; }
		static Finger s_finger;

		static void Drag(GameObject go, Vector2 d, int frames)
		{
			if (s_finger != null) Lift();
			Type uiCamera = null;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
				if ((uiCamera = asm.GetType("UICamera")) != null) break;
			var f = new Finger { go = go, d = d, frames = frames };
			f.touch = uiCamera?.GetField("currentTouch", BindingFlags.Static | BindingFlags.Public)?.GetValue(null);
			f.pos = f.touch?.GetType().GetField("pos", Members);
			Camera cam = uiCamera?.GetField("currentCamera", BindingFlags.Static | BindingFlags.Public)?.GetValue(null) as Camera;
			Vector3 s = cam != null ? cam.WorldToScreenPoint(go.transform.position) : new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
			f.start = f.at = new Vector2(s.x, s.y);
			f.pos?.SetValue(f.touch, f.start);
			s_finger = f;
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
		}

		// Each frame, before Update: the finger moves on, or is lifted when its frames are over.
		static void MoveFinger()
		{
			Finger f = s_finger;
			if (f == null) return;
			if (f.go == null) { s_finger = null; return; }
			if (++f.frame > f.frames) { Lift(); return; }
			int moves = Math.Min(f.frames, 5);
			if (f.frame > moves) return;
			Vector2 next = f.start + f.d * ((float)f.frame / moves);
			f.pos?.SetValue(f.touch, next);
			f.go.SendMessage("OnDrag", next - f.at, SendMessageOptions.DontRequireReceiver);
			f.at = next;
		}

		static void Lift()
		{
			GameObject go = s_finger.go;
			s_finger = null;
			if (go == null) return;
			go.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		}

		// The active UI as a tree: names, label text, sprite names, input values, [button].
		// The second and later active siblings of a name print with #2, #3... after it.
		public static string Screen()
		{
			var sb = new StringBuilder();
			foreach (GameObject root in Lifecycle.Roots())
				if (root.activeInHierarchy) Show(root.transform, 0, sb);
			return sb.ToString();
		}

		static bool Show(Transform t, int depth, StringBuilder sb)
		{
			if (!t.gameObject.activeInHierarchy) return false;
			string what = Describe(t.gameObject);
			var below = new StringBuilder();
			bool any = false;
			foreach (Transform c in t.m_children) any |= Show(c, depth + 1, below);
			if (what.Length == 0 && !any) return false;
			int n = Rank(t);
			sb.Append(' ', depth * 2).Append(t.name).Append(n > 1 ? "#" + n : "").Append(what).Append('\n').Append(below);
			return true;
		}

		static string Describe(GameObject go)
		{
			var sb = new StringBuilder();
			bool collider = false, listener = false, button = false;
			foreach (Component c in go.m_components)
			{
				if (c is Behaviour b && !b.enabled) continue;
				string typeName = c.GetType().Name;
				if (typeName == "UIButton") button = true;
				if (typeName == "UIEventListener") listener = true;
				if (typeName == "BoxCollider") collider = true;
				string value = StringMember(c, "value");
				if (value != null) { sb.Append(" input=\"").Append(value).Append('"'); continue; }
				string text = StringMember(c, "text");
				if (text != null && text.Length > 0) sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
				string sprite = StringMember(c, "spriteName");
				if (sprite != null && sprite.Length > 0) sb.Append(" sprite=").Append(sprite);
				object texture = c.GetType().GetProperty("mainTexture", Members)?.GetValue(c) ?? c.GetType().GetField("mainTexture", Members)?.GetValue(c);
				if (texture is Object o && o != null) sb.Append(" texture=").Append(o.name);
			}
			if (button || (collider && listener)) sb.Append(" [button]");
			return sb.ToString();
		}

		static string StringMember(Component c, string name)
		{
			PropertyInfo p = c.GetType().GetProperty(name, Members);
			if (p != null && p.PropertyType == typeof(string) && p.GetIndexParameters().Length == 0)
				try { return (string)p.GetValue(c) ?? ""; } catch (Exception) { return null; }
			FieldInfo f = c.GetType().GetField(name, Members);
			return f != null && f.FieldType == typeof(string) ? (string)f.GetValue(c) ?? "" : null;
		}
	}
}
