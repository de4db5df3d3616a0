/*
 * Persists string key/value pairs in plain text files, one "key = value" per line, with an
 * in-memory dictionary for each file path. The first access to a path goes through HasKey, which
 * creates the file if it is missing and loads it; later reads come only from memory. Every setter
 * and DeleteKey updates memory and then rewrites the whole file from it. Floats and ints use the
 * current culture, while vectors are stored as comma-separated invariant-culture numbers.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

public class FilePrefs {

	static Dictionary<string,Dictionary<string,string>> list = new Dictionary<string, Dictionary<string, string>> ();
	
	//删除
	public static void DeleteKey(string path,string key)
	{	
		// Returns before writing, so deleting an absent key leaves the file contents unchanged.
		if(!HasKey(path,key))	return;
		list[path].Remove(key);
		
		Write (path);
	}
	
	//获取float
	public static float GetFloat(string path,string key)
	{
		if(HasKey(path,key))
			return float.Parse(list[path][key]);
		else
			return 0;
	}
	//获取Int
	public static int GetInt(string path,string key)
	{
		// int.Parse throws FormatException if the stored text is not an integer.
		if(HasKey(path,key))
			return int.Parse(list[path][key]);
		else
			return 0;
	}
	//获取String
	public static string GetString(string path,string key)
	{
		if(HasKey(path,key))
			return list[path][key];
		else
			return string.Empty;
	}
	//获取Vector3
	public static Vector3 GetVector3(string path,string key)
	{
		if(HasKey(path,key))
		{	
			string[] vector3 = list[path][key].Split(',');
			if(vector3.Length == 3)
				return new Vector3(float.Parse(vector3[0],CultureInfo.InvariantCulture),float.Parse(vector3[1],CultureInfo.InvariantCulture),float.Parse(vector3[2],CultureInfo.InvariantCulture));
			else
				return Vector3.zero;
		}
		else
			return Vector3.zero;
	}
	//获取Vector2
	public static Vector2 GetVector2(string path,string key)
	{
		if(HasKey(path,key))
		{
			string[] vector2 = list[path][key].Split(',');
			if(vector2.Length == 2)
				return new Vector2(float.Parse(vector2[0],CultureInfo.InvariantCulture),float.Parse(vector2[1],CultureInfo.InvariantCulture));
			else
				return Vector2.zero;
		}
		else
			return Vector2.zero;
	}
	//是否存在KEY
	static bool HasKey(string path,string key)
	{
		// Loading happens here, so setters can index list[path] right after this call, even for a
		// path never seen before.
		if(!list.ContainsKey(path))		Check(path);
		if(list[path].ContainsKey(key))
			return true;
		return false;
	}
	//设置float
	public static void SetFloat(string path,string key,float value)
	{
		if(HasKey(path,key))
			list[path][key] = value.ToString();
		else
			list[path].Add(key,value.ToString());
		Write (path);
	}
	//设置Int
	public static void SetInt(string path,string key,int value)
	{
		if(HasKey(path,key))
			list[path][key] = value.ToString();
		else
			list[path].Add(key,value.ToString());
		
		Write (path);
	}
	//设置String
	public static void SetString(string path,string key,string value)
	{
		if(HasKey(path,key))
			list[path][key] = value.ToString();
		else
			list[path].Add(key,value.ToString());
		
		Write (path);
	}
	//设置Vector3
	public static void SetVector3(string path,string key,Vector3 value)
	{
		if(HasKey(path,key))
			list[path][key] = string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", value.x, value.y, value.z);
		else
			list[path].Add(key,string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", value.x, value.y, value.z));
		
		Write (path);
	}
	//设置Vector2
	public static void SetVector2(string path,string key,Vector2 value)
	{
		if(HasKey(path,key))
			list[path][key] = string.Format(CultureInfo.InvariantCulture, "{0},{1}", value.x, value.y);
		else
			list[path].Add(key,string.Format(CultureInfo.InvariantCulture, "{0},{1}", value.x, value.y));
		
		Write (path);
	}
	//检查文件是否存在
	static void Check(string path)
	{
		if(!File.Exists (path))
		{
			StreamWriter file = File.CreateText (path);
			file.Close ();
			file.Dispose ();
		}
		
		// The path is registered before reading. A later line with a repeated key overwrites the
		// earlier one through the indexer.
		list.Add(path,new Dictionary<string,string> ());
		StreamReader lines = File.OpenText(path);
		string line = string.Empty;
		while ((line = lines.ReadLine()) != null)
		{
			line = line.Replace ('\n',' ').Replace ('\r',' ');
			string[] value = line.Split('=');
			if(value.Length == 1)
				list[path][value[0].Trim()] = string.Empty;
			else if(value.Length == 2)
				list[path][value[0].Trim()] = value[1].Trim();
			else
				list[path][value[0].Trim()] = line.Substring(line.IndexOf('=')+1).Trim();
		}
		lines.Close ();
		lines.Dispose ();
	}
	//写入文件
	static void Write(string path)
	{		
		// If the file was removed after loading, changes stay in memory only.
		if(!File.Exists (path))	return;
		
		StreamWriter file = File.CreateText(path);
		foreach(string key in list[path].Keys)
		{
			// Empty values are written as a bare key, which Check reads back as an empty value.
			if(list[path][key] == string.Empty)
				file.WriteLine(key);
			else
				file.WriteLine(key + " = " + list[path][key]);
		}
		file.Close ();
		file.Dispose ();
	}
}
