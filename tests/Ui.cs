using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Zalbemex.Tools.DesktopRuler;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zalbemex.Tools.DesktopRuler.Tests
{
	/// <summary>
	/// Reaches the forms' private parts the way their own events do. Every test starts and ends
	/// without the files that the program keeps beside its exe (AppPath).
	/// </summary>
	public class Ui : IDisposable
	{
		private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		public Ui()
		{
			Clean();
		}

		public void Dispose()
		{
			Clean();
		}

		private static void Clean()
		{
			File.Delete(AppFile("current.ruler"));
			File.Delete(AppFile("magnifier.setting"));
			if (Directory.Exists(AppFile("rulers"))) {
				Directory.Delete(AppFile("rulers"), true);
			}
		}

		public static string AppFile(string name)
		{
			return DesktopRuler.Environment.AppPath() + name;
		}

		public static T Get<T>(object o, string field)
		{
			Type t = o.GetType();
			while (t.GetField(field, Any) == null) {
				t = t.BaseType;
			}
			return (T)t.GetField(field, Any).GetValue(o);
		}

		public static object Call(object o, string method, params object[] args)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType) {
				MethodInfo m = t.GetMethod(method, Any | BindingFlags.DeclaredOnly, null, Array.ConvertAll(args, a => a.GetType()), null);
				if (m != null) {
					return m.Invoke(o, args);
				}
			}
			throw new MissingMethodException(method);
		}

		/// <summary>Shows a ruler as Application.Run does, so that its Load runs.</summary>
		public static Ruler ShowRuler()
		{
			Ruler ruler = new Ruler();
			ruler.Show();
			Application.DoEvents();
			return ruler;
		}

		public static MenuItem Menu(Form form, int index)
		{
			return form.ContextMenu.MenuItems[index];
		}

		/// <summary>Runs act on the first T that opens, from inside the modal loop of its ShowDialog.</summary>
		public static Timer OnDialog<T>(Action<T> act) where T : Form
		{
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate {
				foreach (Form f in Application.OpenForms) {
					if (f is T) {
						timer.Stop();
						act((T)f);
						return;
					}
				}
			};
			timer.Start();
			return timer;
		}
	}
}
