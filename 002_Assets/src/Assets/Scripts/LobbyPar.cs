/*
 * Reads and writes a single line of text in a file, passing it through DECode on both read and
 * write. DECode XORs each UTF-8 byte with cKey[(i+1) % cKey.Length]. ReadLobbyPar first creates
 * the file with an empty line if it is missing, so a new file reads back as an empty string.
 */
using UnityEngine;
using System.IO;

public class LobbyPar
{
	//密钥(占位)
	private static int[] cKey = new int[]{1,2,3,4,5,6,7,8} ;
	
	// 读文件
	public static string ReadLobbyPar(string path) 
	{
		// 文件不存在 
		if (!File.Exists(path)) {
			
			StreamWriter file = File.CreateText(path);
			file.WriteLine(string.Empty);
			file.Close();
			file.Dispose();
		}

		StreamReader reader = File.OpenText(path);
		string line = reader.ReadLine();
		line = DECode(line);
		line = line.Replace('\n',' ').Replace ('\r',' ');
		reader.Close();
		reader.Dispose();
		return line;
	}
	
	
	// 数据写到文件里
	public static void WriteLobbyPar(string path,string value) 
	{
		StreamWriter file = File.CreateText(path);
		value = DECode(value);
		file.WriteLine(value);
		file.Close();
		file.Dispose();
	}

	// 删除文件
	public static void Delect(string path)
	{
		if (File.Exists(path))
		{
			File.Delete (path);
		}
	}

	//加密
	private static string DECode(string data)
	{
		System.Text.Encoding utf8 = new System.Text.UTF8Encoding();
		byte[] sBytes = utf8.GetBytes(data);
		for(int i=0; i< sBytes.Length; i++)
		{
			int ibyte = sBytes[i];
			// Byte 0 uses cKey[1], and byte 7 wraps around to cKey[0].
			ibyte = ibyte ^ cKey[(i+1)%cKey.Length];
			sBytes[i] = System.Convert.ToByte(ibyte);
		}
		return utf8.GetString(sBytes);	
	}
}
