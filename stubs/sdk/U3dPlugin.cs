// Stand-in for the Android ad and billing SDK plug-in: answers from a table, shows every ad at once, and leaves every purchase unpaid.
using System.Collections.Generic;
using UnityEngine;

namespace com.xstargame.sdk
{
	public static class U3dPlugin
	{
		/// <summary>What the SDK answers for an id; "company" and "channel" are sent at init.</summary>
		public static readonly Dictionary<string, string> answers = new Dictionary<string, string>();
		/// <summary>Set only by a test's own call: purchases are then reported paid.</summary>
		public static bool reportsPayments;

		static string Answer(string id)
		{
			string answer;
			return answers.TryGetValue(id, out answer) ? answer : "";
		}

		static void Send(string methodName, string message)
		{
			Debug.Log("sdk -> " + methodName + " " + message);
			Engine.UnitySendMessage("UnityCallSDK", methodName, message);
		}

		public static void U3dCallIOS(string funcName, string param, string param2)
		{
			Debug.Log("sdk <- " + funcName);
			if (funcName == "800")
			{
				if (answers.ContainsKey("company")) Send("GetCompanyName", answers["company"]);
				if (answers.ContainsKey("channel")) Send("GetChannel", answers["channel"]);
				Send("SDKCallU3D", "801");
			}
			else if (funcName != "1" && funcName != "2" && funcName != "3" || reportsPayments)
				Send("SDKCallU3D", funcName);
		}

		public static void U3dInitCallBack(string funcName, string param, string param2)
		{
			Debug.Log("sdk <- init " + funcName);
		}

		public static string U3dCallIOSBackString(string funcName, string param, string param2)
		{
			Debug.Log("sdk ? " + funcName + " = \"" + Answer(funcName) + "\"");
			return Answer(funcName);
		}

		public static string getAndRe(string funcName, string param, string param2)
		{
			Debug.Log("sdk <- getAndRe " + funcName);
			string[] fields = (Answer(funcName) + ",0").Split(',');
			Send("ThreadGetState", "{\"id\":\"" + funcName + "\",\"state\":\"" + (fields[0] == "" ? "0" : fields[0])
				+ "\",\"timeInterval\":\"" + fields[1] + "\",\"act\":\"0\"}");
			return funcName;
		}
	}
}
