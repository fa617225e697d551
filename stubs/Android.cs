// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject): there is no Android
// here, so an object keeps the calls made on it and startActivity prints the intent it is given.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected readonly string className;
		readonly List<string> calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public T Call<T>(string method, params object[] args)
		{
			Call(method, args);
			return this is T self ? self : default;
		}

		public void Call(string method, params object[] args)
		{
			calls.Add(method + "(" + string.Join(", ", args) + ")");
			if (method == "startActivity")
				Debug.Log(className + " starts activity " + args[0]);
		}

		public override string ToString() => className + " " + string.Join(" ", calls);
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string field) => (T)(typeof(T) == typeof(string) ? className + "." + field : (object)new AndroidJavaObject(className + "." + field));
	}
}
