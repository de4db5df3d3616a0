/*
 * Read-only key/value store that reads text assets through Resources.Load and caches each parsed
 * path, so later reads never touch the asset again. Numbers, including vector parts, are parsed
 * with the current culture.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourcesPrefs {

	static Dictionary<string,Dictionary<string,string>> list = new Dictionary<string, Dictionary<string, string>> ();

	//获取float
	public static float GetFloat(string path,string key)
	{
		if(!list.ContainsKey(path))		Load(path);
		// An absent key returns 0, but a present non-numeric value makes float.Parse throw.
		if(list[path].ContainsKey(key))
			return float.Parse(list[path][key]);
		else
			return 0;
	}
	//获取Int
	public static int GetInt(string path,string key)
	{
		if(!list.ContainsKey(path))		Load(path);
		if(list[path].ContainsKey(key))
			return int.Parse(list[path][key]);
		else
			return 0;
	}
	//获取String
	public static string GetString(string path,string key)
	{
		if(!list.ContainsKey(path))		Load(path);
		if(list[path].ContainsKey(key))
			return list[path][key];
		else
			return string.Empty;
	}
	//获取Vector3
	public static Vector3 GetVector3(string path,string key)
	{
		if(!list.ContainsKey(path))		Load(path);
		if(list[path].ContainsKey(key))
		{	
			string[] vector3 = list[path][key].Split(',');
			// A wrong component count falls back to Vector3.zero rather than throwing.
			if(vector3.Length == 3)
				return new Vector3(float.Parse(vector3[0]),float.Parse(vector3[1]),float.Parse(vector3[2]));
			else
				return Vector3.zero;
		}
		else
			return Vector3.zero;
	}
	//获取Vector2
	public static Vector2 GetVector2(string path,string key)
	{
		if(!list.ContainsKey(path))		Load(path);
		if(list[path].ContainsKey(key))
		{
			string[] vector2 = list[path][key].Split(',');
			if(vector2.Length == 2)
				return new Vector2(float.Parse(vector2[0]),float.Parse(vector2[1]));
			else
				return Vector2.zero;
		}
		else
			return Vector2.zero;
	}

	//加载资源
	static void Load(string path)
	{
		list.Add(path,new Dictionary<string,string> ());
		TextAsset asset = (TextAsset)Resources.Load(path);
		string[] lines = asset.text.Split('\n');
		for(int i=0,len=lines.Length;i<len;i++)
		{
			// Removes every space, including those inside values, so "a b = c d" becomes key "ab"
			// with value "cd".
			lines[i] = lines[i].Replace('\r',' ').Replace (" ",string.Empty);
			if(lines[i] == string.Empty)	continue;

			string[] value = lines[i].Split('=');
			// A duplicate key is logged and the first value is kept.
			if(list[path].ContainsKey (value[0]))
			{
				Debug.LogError (path + ":" + value[0]);
			}
			else
			{
				if(value.Length == 1)
					list[path].Add(value[0],string.Empty);
				else if(value.Length == 2)
					list[path].Add(value[0],value[1]);
				else
					list[path].Add(value[0],lines[i].Substring(lines[i].IndexOf('=')+1));
			}
		}
	}
}
