// Stand-in for the Unity engine: AndroidJavaClass calls the C# stand-in of a Java class, and WWW reads a folder that stands in for the web.
using System;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaClass
	{
		readonly Type type;

		public AndroidJavaClass(string className)
		{
			type = typeof(AndroidJavaClass).Assembly.GetType(className, true);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			type.GetMethod(methodName).Invoke(null, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)type.GetMethod(methodName).Invoke(null, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class WWW : IDisposable
	{
		public readonly string text = "";
		public readonly string error;
		public readonly bool isDone = true;

		public WWW(string url)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "www", new Uri(url).Host + new Uri(url).AbsolutePath);
			if (File.Exists(file)) text = File.ReadAllText(file);
			else error = "404 Not Found";
		}

		public void Dispose() { }
	}
}
